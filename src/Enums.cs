namespace Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide
{
    /// <summary>
    /// Plan Guide status
    /// </summary>
    public enum TPlanGuideStatus
    {
        /// <summary>
        /// Not assigned
        /// </summary>
        NotAssign,
        /// <summary>
        /// Skipped
        /// </summary>
        Skipped,
        /// <summary>
        /// Replaced
        /// </summary>
        Replaced,
        /// <summary>
        /// Passed
        /// </summary>
        Passed,
        /// <summary>
        /// Enable Error
        /// </summary>
        EnError,
        /// <summary>
        /// Disable Error
        /// </summary>
        DisError,
        /// <summary>
        /// Validation Error
        /// </summary>
        ValidError,
        /// <summary>
        /// Delete Error
        /// </summary>
        DelError,
        /// <summary>
        /// Export Error
        /// </summary>
        ExpError,
        /// <summary>
        /// Import Error
        /// </summary>
        ImpError,
        /// <summary>
        /// Migrate Error
        /// </summary>
        MigError,
        /// <summary>
        /// Disabled
        /// </summary>
        Disabled,
        /// <summary>
        /// Enabled
        /// </summary>
        Enabled,
        /// <summary>
        /// Deleted
        /// </summary>
        Deleted,
        /// <summary>
        /// Exported
        /// </summary>
        Exported,
        /// <summary>
        /// Created
        /// </summary>
        Created,
        /// <summary>
        /// Existing
        /// </summary>
        Existing,
        /// <summary>
        /// Validated
        /// </summary>
        Validated
    }

    /// <summary>
    /// A three-state flag. None means the state is unknown or was never read; Merge and the
    /// counting methods treat it as neither true nor false.
    /// </summary>
    public enum TPGBoolStatus
    {
        True,
        False,
        None
    }

    public enum TScopeType
    {
        /// <summary>
        /// UNKNOW is the unset value that Merge skips.
        /// </summary>
        UNKNOW,
        OBJECT,
        SQL,
        TEMPLATE
    }

    public enum TSessionStatus
    {
        /// <summary>
        /// Unknow is the unset value that Merge skips.
        /// </summary>
        Unknow,
        Success,
        Failed,
        Exported
    }

    public enum TNextAction
    {
        GetPGDetail,
        RefreshPlanGuide,
        ChangeDatabase

    }

    public enum TActionForExistPGS
    {
        /// <summary>
        /// Set to -1 so that Skip is 0 and Replace is 1; any stored or serialized numeric values
        /// depend on this numbering.
        /// </summary>
        Unknow=-1,
        Skip,
        Replace
    }
    public enum PlanGuideDetailType
    {
        FormatSQL,
        Plan,
        DDLScript,
        QueryText
    }

    public enum Processing
    {
        CreatePGSession,
        DeletePGSession,
        EnablePG,
        DisablePG,
        DeletePG,
        ValidatePG,
        ListPlanGuides,
        MigratePG,
        ImportPG,
        ExportPG,
        ModifySession,
        RenamePGSession,
        PGGetPlanGuideObjDLLScript,
        CheckProgressBar,
        CheckCanClose,
        LeaveLab
    }

    public enum ManagePlanGuideCommand
    {
        PGNewSession,
        PGDeletePlanGuide,
        PGDeleteSession,
        PGEnablePlanGuide,
        PGDisablePlanGuide,
        PGListPlanGuides,
        PGModifySession,
        PGValidatePlanGuide,
        PGExport,
        PGImport,
        PGMigrate,
        PGGetPlanGuideObjDLLScript,
        CheckCanClose

    }
}
