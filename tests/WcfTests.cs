/*
 * Starts the RT once through Rt.Started and then calls its WCF services the way clients do:
 * InvokeClient runs a subscribed operation, ParameterServiceClient saves, checks, renames,
 * restores and deletes parameter files, AlarmClient reads alarm tables, and WcfCifx reaches an
 * EtherCAT channel through a card service opened for the test. Parameter tests work on real files
 * under one chamber, so most of them build names from fresh Guids and do not clash with files
 * earlier runs left behind. Content comes from the PM1 template with one attribute filled in by
 * NewContent.
 */
using System;
using System.IO;
using System.ServiceModel;
using CifxCard;
using MIDEVO.Framework.Common.Alarms;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.EtherCAT.Hongke;
using MIDEVO.Framework.Common.OperationCenter;
using MIDEVO.Framework.Common.ParameterCenter;
using Torrozo.Common.Util;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.Util;
using Xunit;

namespace Torrozo.Tests
{
    /// <summary>
    /// The RT's WCF services, called through the project's own clients.
    /// </summary>
    public class WcfTests
    {
        private const string Chamber = "PM1\\Process";
        /// <summary>
        /// xUnit builds a new WcfTests for each test, so each test gets its own client.
        /// </summary>
        private readonly ParameterServiceClient _parameters = new ParameterServiceClient();

        public WcfTests()
        {
            // The RT must be running before any service call; the Lazy in Rt makes repeated calls
            // here start it only once.
            Rt.Started();
        }

        private string NewContent(string attribute, string value)
        {
            // The value is inserted straight after the opening quote of every matching attribute,
            // so an empty Barcode="" becomes Barcode="Pabc…"; an attribute that already has a
            // value keeps it after the inserted text.
            string template = _parameters.GetParameterTemplate(ModuleName.PM1);
            return "<Torrozo>" + template.Replace(attribute + "=\"", attribute + "=\"" + value) + "</Torrozo>";
        }

        [Fact]
        public void OperationInvokedThroughInvokeClientChangesData()
        {
            int level = 0;
            DATA.Subscribe("Test.InvokeLevel", () => level, SubscriptionAttribute.FLAG.IgnoreSaving);
            // The handler writes the captured local that the DATA getter above reads, so polling
            // shows whether the operation ran.
            OP.Subscribe("Test.SetInvokeLevel", (string cmd, object[] args) => { level = (int)args[0]; return true; });

            Singleton<InvokeClient>.Instance.Service.DoOperation("Test.SetInvokeLevel", 7);

            // The check comes right after the call, so it expects the handler to have run by the
            // time DoOperation returns.
            Assert.Equal(7, DATA.Poll("Test.InvokeLevel"));
        }

        [Fact]
        public void ParameterFileIsSavedListedCheckedFoundRenamedAndDeleted()
        {
            // The "N" format gives 32 hex digits without hyphens, which keeps the names plain file
            // names.
            string folder = "F" + Guid.NewGuid().ToString("N"), name = "P" + Guid.NewGuid().ToString("N");
            string content = NewContent("Barcode", name);

            Assert.True(_parameters.CreateFolderByPath(Chamber, folder));
            Assert.True(_parameters.SaveParameterByPath(Chamber, folder + "\\A", content));
            Assert.True(_parameters.SaveAsParameterByPath(Chamber, name, content));
            // A second save-as under a name that now exists is refused.
            Assert.False(_parameters.SaveAsParameterByPath(Chamber, name, content));

            Assert.Contains($"<File Name=\"{name}\" />", _parameters.GetXmlParameterListByPath(Chamber, false));
            // Separators are turned into '/' so the path comparison holds whichever separator the
            // service returns.
            Assert.Contains(_parameters.GetFileNodeParameterListByPath(Chamber)[0].Files, f => f.FullPath.Replace('\\', '/') == folder + "/A");
            Assert.Contains($"Barcode=\"{name}\"", _parameters.LoadParameterByPath(Chamber, name));
            Assert.Empty(_parameters.CheckParameter(Chamber, name));
            Assert.True(_parameters.GetParameterChecked(Chamber, name));
            // The name was put in the Barcode attribute, so looking up by barcode returns the file
            // name.
            Assert.Equal(name, _parameters.GetParameterByBarcodeByPath(Chamber, name));

            Assert.True(_parameters.RenameParameterByPath(Chamber, name, name + "R"));
            Assert.True(_parameters.DeleteParameterByPath(Chamber, name + "R"));
            Assert.True(_parameters.DeleteFolderByPath(Chamber, folder));
            // Loading a file that no longer exists gives an empty string rather than an error.
            Assert.Empty(_parameters.LoadParameterByPath(Chamber, name + "R"));
            Assert.Empty(_parameters.LoadParameterByPath(Chamber, folder + "\\A"));
        }

        [Fact]
        public void ParameterCheckReportsSchemaErrors()
        {
            string name = "Bad" + Guid.NewGuid().ToString("N");
            // "hot" lands in the Temperature attribute, which the schema check then rejects.
            Assert.True(_parameters.SaveParameterByPath(Chamber, name, NewContent("Temperature", "hot")));

            Assert.Contains(_parameters.CheckParameter(Chamber, name), reason => reason.Contains("Temperature"));
            // The check also writes its result back into the saved file.
            Assert.Contains("CheckResult=\"Error\"", _parameters.LoadParameterByPath(Chamber, name));
        }

        [Fact]
        public void ParameterRenameOntoExistingNameIsRefused()
        {
            string first = "A" + Guid.NewGuid().ToString("N"), second = "B" + Guid.NewGuid().ToString("N");
            _parameters.SaveParameterByPath(Chamber, first, NewContent("Description", first));
            _parameters.SaveParameterByPath(Chamber, second, NewContent("Description", second));

            // Renaming onto an existing name fails and leaves both files with their own content.
            Assert.False(_parameters.RenameParameterByPath(Chamber, first, second));
            Assert.Contains(first, _parameters.LoadParameterByPath(Chamber, first));
            Assert.Contains(second, _parameters.LoadParameterByPath(Chamber, second));
        }

        /// <summary>
        /// A backup "chamber + time stamp" is restored to the chamber, under a "(1)" name, with the
        /// pump file it links, which goes to the edit chamber type ("Parameter" by default).
        /// </summary>
        [Fact]
        public void ParameterRestoredFromBackupBringsItsLinkedFile()
        {
            // The backup folder's name is a chamber name followed by a time stamp, and
            // RestoreParameter strips the stamp to find the target chamber.
            string backup = PathManager.GetParameterBackupDir() + "Track20260102030405" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(backup + "COT");
            Directory.CreateDirectory(backup + "Pump");
            // The COT recipe names Pump1 in COTPumpRecipe, which is the link that brings the pump
            // file along.
            File.WriteAllText(backup + "COT/Coat.rcp", "<Torrozo><TableParameterData><Config COTPumpRecipe=\"Pump1\" /></TableParameterData></Torrozo>");
            File.WriteAllText(backup + "Pump/Pump1.rcp", "<Torrozo><TableParameterData Description=\"pump\" /></Torrozo>");

            Assert.Contains("Track20260102030405", _parameters.RestoreParameterFolderList());
            Assert.True(_parameters.RestoreParameter("Track20260102030405\\COT", true, new System.Collections.Generic.List<string> { "Coat" }));

            Assert.Contains("Pump1", _parameters.LoadParameterByPath("Track\\COT", "Coat(1)"));
            Assert.Contains("pump", _parameters.LoadParameterByPath("Parameter\\Pump", "Pump1(1)"));

            // Names that already end in "(n)": a folder and a plain name with longer prefixes.
            Directory.CreateDirectory(backup + "COT/Line(1)");
            File.WriteAllText(backup + "COT/Line(1)/Step.rcp", "<Torrozo><TableParameterData Description=\"step\" /></Torrozo>");
            File.WriteAllText(backup + "COT/Rinse(2).rcp", "<Torrozo><TableParameterData Description=\"rinse\" /></Torrozo>");
            string line = PathManager.GetParameterDir() + "Track/COT/Line(1)";
            // A Line(1) folder from an earlier run is removed so the restored folder can keep its
            // own name.
            if (Directory.Exists(line))
                Directory.Delete(line, true);
            Assert.True(_parameters.RestoreParameter("Track20260102030405\\COT", false, new System.Collections.Generic.List<string> { "Line(1)\\Step", "Rinse(2)" }));

            Assert.Contains("step", _parameters.LoadParameterByPath("Track\\COT", "Line(1)\\Step"));
            // A trailing "(n)" is replaced rather than added to: Rinse(2) comes back as Rinse(1),
            // not Rinse(2)(1).
            Assert.Contains("rinse", _parameters.LoadParameterByPath("Track\\COT", "Rinse(1)"));
        }

        [Fact]
        public void AlarmDefinitionsAreReadThroughAlarmClient()
        {
            var tables = AlarmClient.Instance.Service.GetAlarmTables();

            Assert.False(tables[1][2].IsUse);
            Assert.Equal(2, tables[1][2].AlarmGroup);
            Assert.True(tables[2][3].IsUse);
            Assert.Equal("Gas flow out of tolerance", tables[2][3].Description);
        }

        [Fact]
        public void EtherCatChannelWrittenIsReadBackThroughWcfCifx()
        {
            // The address comes from the configured client endpoint, so the card service listens
            // where WcfCifx connects.
            string address = new ChannelFactory<IWcfCifxService>("Client_IWcfCifxService").Endpoint.Address.Uri.ToString();
            var card = CifxCardService.Open(address);
            try
            {
                var cifx = new WcfCifx();
                byte[] read = new byte[3];

                // Zero is the success code; the same channel and area arguments are used to read
                // the three bytes back.
                Assert.Equal(0u, cifx.ChannelIOWrite(0, 1, 4, 3, new byte[] { 1, 2, 3 }, 100));
                Assert.Equal(0u, cifx.ChannelIORead(0, 1, 4, 3, ref read, 100));
                Assert.Equal(new byte[] { 1, 2, 3 }, read);
            }
            finally
            {
                // Closing in finally frees the card service even when an assertion fails.
                card.Close();
            }
        }
    }
}
