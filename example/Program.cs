/*
 * Builds a session with two plan guides, writes it as a list command for the engine, and reads the
 * engine's reply from the file named by the first argument. If the reply holds an error, it prints
 * the error and exits with 1. Otherwise it merges each reply session that equals the local one
 * into it, then prints each guide and the counts.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Torritix.Tuning.SQLSvr.Domain.ManagePlanGuide;

// A caller's part: send the list command for a session, then apply the engine's reply to it.
PGSession lSession = new PGSession { ID = "S1", SessionName = "Sales", Database = "SalesDb" };
lSession.PlanGuides.Add(new PlanGuide { ID = "1", Name = "pg_orders", QueryText = "SELECT * FROM Orders WHERE Id < 10" });
lSession.PlanGuides.Add(new PlanGuide { ID = "2", Name = "pg_customers", QueryText = "SELECT * FROM Customers" });

ManagePlanGuideCommand lCommand = ManagePlanGuideCommand.PGListPlanGuides;
// The session XML goes inside a Command element named after the command.
Console.WriteLine(ManagePlanGuideUtil.AttachtoXMLCommand(lCommand,
    ManagePlanGuideXML.Write(new ObservableCollection<PGSession> { lSession })));

string lReply = File.ReadAllText(args[0]);
// The reply is passed as a one-element array.
if (ManagePlanGuideUtil.HasError(lCommand, new[] { lReply }, out string lErrorMessage))
{
    Console.WriteLine("Engine error: " + lErrorMessage);
    return 1;
}

ManagePlanGuideXML.Read(lReply, out ObservableCollection<PGSession> lReplySessions);
foreach (PGSession lReplySession in lReplySessions)
{
    // The model tests expect sessions with the same ID to be equal.
    if (lReplySession.Equals(lSession))
        ManagePlanGuideUtil.AddOrMergePlanGuides(lSession, lReplySession);
}

foreach (PlanGuide lPG in lSession.PlanGuides)
    Console.WriteLine($"{lPG.Name}: {lPG.Status} - {lPG.MessageWithoutWordWrap}");
Console.WriteLine($"Disabled: {lSession.NumberOfDisabledPlanGuides()}, invalid: {lSession.NumberOfInvalidPlanGuides()}");
return 0;
