/*
 * Counts a session's plan guides whose Enable or IsValid is exactly False, so guides still at None
 * are not counted; a null session throws ArgumentNullException.
 */
using System;
using System.Linq;

namespace Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide
{
    public static class PGSessionExtension
    {
        public static int NumberOfDisabledPlanGuides(this PGSession aSession)
        {
            if (aSession == null)
                throw new ArgumentNullException();

            return aSession.PlanGuides.Count(pg => pg.Enable == TPGBoolStatus.False);

        }

        public static int NumberOfInvalidPlanGuides(this PGSession aSession)
        {
            if (aSession == null)
                throw new ArgumentNullException();

            return aSession.PlanGuides.Count(pg => pg.IsValid == TPGBoolStatus.False);
        }
    }
}
