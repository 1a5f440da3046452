/*
 * Tests the merge library directly, without the window, with services registered in the
 * process-wide ServiceLocator. xUnit creates a fresh instance for each test, so the constructor
 * registers a new error collector and null strategy providers before each test. Merge writes two
 * XML strings as a.xml and b.xml in a temporary folder, merges them and returns the output root,
 * while ErrorList records each error the merge reports. The tests cover record pairing, equality
 * and sequence checks, identity and equality strategies, configuration, schema caching, tracing,
 * telemetry and the CSV export of errors.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Lorvivo.AmalgamationTool;
using Lorvivo.AmalgamationTool.Configuration;
using Lorvivo.AmalgamationTool.Controls;
using Lorvivo.AmalgamationTool.Errors;
using Lorvivo.AmalgamationTool.Exceptions;
using Lorvivo.AmalgamationTool.Framework.Services;
using Lorvivo.AmalgamationTool.Misc;
using Lorvivo.AmalgamationTool.Schema;
using Lorvivo.AmalgamationTool.Sets;
using Lorvivo.AmalgamationTool.Telemetry;
using Xunit;

namespace Lorvivo.Tests
{
    /// <summary>
    /// The rules the merge rests on, with the services registered as the program registers them.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Keeps every reported error in arrival order, so tests can assert that exactly one error
        /// of a given type was raised.
        /// </summary>
        private sealed class ErrorList : IAmalgamationErrorHandler
        {
            public readonly List<IAmalgamationError> Errors = new List<IAmalgamationError>();

            public void AddError(IAmalgamationError error)
            {
                Errors.Add(error);
            }

            public void AddErrors(IAmalgamationErrorCollection errors)
            {
                Errors.AddRange(errors);
            }
        }

        /// <summary>
        /// One folder per test instance; the fixed file names inside it are reused on each Merge
        /// call.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lorvivo-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly ErrorList _errors = new ErrorList();

        public LibraryTests()
        {
            // Registered first, so errors raised during the merge reach this instance's list.
            ServiceLocator.Instance.RegisterService(typeof(IAmalgamationErrorHandler), _errors);
            ServiceLocator.Instance.RegisterService(typeof(IUserNotify), (object)null);
            ServiceLocator.Instance.RegisterService(typeof(ICustomStrategyManager), new CustomStrategyManager());
            // Null providers mean the defaults apply unless a test calls Register with its own.
            Register(null, null);
        }

        private static void Register(IElementIdentityStrategyProvider identity, IElementEqualityStrategyProvider equality)
        {
            ServiceLocator.Instance.RegisterService(typeof(IElementIdentityStrategyProvider), (object)identity);
            ServiceLocator.Instance.RegisterService(typeof(IElementEqualityStrategyProvider), (object)equality);
        }

        /// <summary>
        /// The names a.xml and b.xml matter: tests assert them as the Filename of reported errors.
        /// </summary>
        private XElement Merge(string a, string b)
        {
            File.WriteAllText(Path.Combine(_folder, "a.xml"), a);
            File.WriteAllText(Path.Combine(_folder, "b.xml"), b);
            var output = Path.Combine(_folder, "out.xml");
            new Amalgamator().AmalgamateFiles(Path.Combine(_folder, "a.xml"), Path.Combine(_folder, "b.xml"), output);
            return XDocument.Load(output).Root;
        }

        [Fact]
        public void Defaults_WithoutStrategies_PairRecordsInOrderAndReportDifferentValues()
        {
            // With no strategies the Items pair by position: a's ID 1 with b's ID 9, which gives
            // the one equality error, and a's ID 2 stays alone, so two Items are written.
            var merged = Merge("<Root><Item><ID>1</ID></Item><Item><ID>2</ID></Item></Root>", "<Root><Item><ID>9</ID></Item></Root>");

            Assert.Equal(2, merged.Elements("Item").Count());
            var error = Assert.IsType<EqualityError>(Assert.Single(_errors.Errors));
            Assert.Equal("'ID'; Element values ('1' and '9') are not equal.", error.Message);
            // The differing value is left out of the merged record.
            Assert.Contains(merged.Elements("Item"), i => i.Element("ID").Value == "");
        }

        [Fact]
        public void DefaultNamespace_IsKeptOnTheMergedElementsAndMatchedByExpandedPaths()
        {
            // Both documents declare a default namespace, so the path and the member name use the
            // expanded {urn:x}name form.
            var identity = new ElementIdentityStrategyProvider();
            identity.RegisterStrategy("{urn:x}Root/{urn:x}Item", new SimpleElementIdentityStrategy(new[] { "{urn:x}ID" }));
            Register(identity, null);

            var merged = Merge("<Root xmlns=\"urn:x\"><Item><ID>1</ID></Item><Item><ID>2</ID></Item></Root>", "<Root xmlns=\"urn:x\"><Item><ID>2</ID></Item></Root>");

            // ID 2 is paired across the files and ID 1 comes from a only, so there are two Items
            // and no errors.
            Assert.Equal(new[] { "1", "2" }, merged.Elements(XName.Get("Item", "urn:x")).Select(i => i.Value));
            Assert.Empty(_errors.Errors);
        }

        [Fact]
        public void UnequalAttributes_AreReportedAgainstBothFiles()
        {
            Merge("<Root kind=\"x\" />", "<Root kind=\"y\" />");

            // The one EqualityError holds one entry per file, in a-then-b order.
            var error = Assert.IsType<EqualityError>(Assert.Single(_errors.Errors));
            Assert.Equal(new[] { "a.xml", "b.xml" }, error.Errors.Select(e => e.Filename));
        }

        [Fact]
        public void NamesOutOfOrder_GiveASequenceWarningAndAreWrittenOnce()
        {
            // Both files hold the same X and Y in swapped order; the output keeps a's order and
            // reports only an Info-level SequenceWarning.
            var merged = Merge("<Root><X>1</X><Y>2</Y></Root>", "<Root><Y>2</Y><X>1</X></Root>");

            Assert.Equal(new[] { "X", "Y" }, merged.Elements().Select(e => e.Name.LocalName));
            var warning = Assert.IsType<SequenceWarning>(Assert.Single(_errors.Errors));
            Assert.Equal(ErrorLevel.Info, warning.ErrorLevel);
        }

        [Fact]
        public void SimpleIdentity_MatchesOnItsMembersAndFailsWhenOneIsMissing()
        {
            var identity = new ElementIdentityStrategyProvider();
            var strategy = new SimpleElementIdentityStrategy(new[] { "ID" });
            identity.RegisterStrategy("Root/Item", strategy);
            Register(identity, new ElementEqualityStrategyProvider());
            // Identities built from equal member values must give equal hash codes.
            Assert.Equal(strategy.CreateIdentity(XElement.Parse("<Item><ID>1</ID></Item>")).GetHashCode(), strategy.CreateIdentity(XElement.Parse("<Item><ID>1</ID></Item>")).GetHashCode());

            var merged = Merge("<Root><Item><ID>1</ID></Item><Item><ID>2</ID></Item></Root>", "<Root><Item><ID>2</ID></Item><Item><ID>3</ID></Item></Root>");
            // The asserted order puts the unmatched records, 1 from a and 3 from b, before the
            // matched record 2.
            Assert.Equal(new[] { "1", "3", "2" }, merged.Elements("Item").Select(i => i.Element("ID").Value));
            Assert.Empty(_errors.Errors);

            // b's Item has no ID, so no identity can be built: the merge throws and reports one
            // Fatal IdentityError naming b.xml; the earlier merge reported nothing, so Single
            // holds.
            Assert.Throws<FatalAmalgamationException>(() => Merge("<Root><Item><ID>1</ID></Item></Root>", "<Root><Item /></Root>"));
            var error = Assert.IsType<IdentityError>(Assert.Single(_errors.Errors));
            Assert.Equal(ErrorLevel.Fatal, error.ErrorLevel);
            Assert.Equal("b.xml", error.Filename);
        }

        [Fact]
        public void ModuleEquality_TotalsSubjectPercentagesPerSubjectAndCostCentre()
        {
            var strategy = new ModuleElementEqualityStrategy();
            Func<string, XElement> module = subjects => XElement.Parse("<Module><MODID>M1</MODID>" + subjects + "</Module>");
            Func<string, int, int, string> subject = (sbj, p, c) => string.Format("<ModuleSubject><MODSBJ>{0}</MODSBJ><MODSBJP>{1}</MODSBJP><COSTCN>{2}</COSTCN></ModuleSubject>", sbj, p, c);

            // G100 at 40 and 60 in cost centre 1 totals 100, the same as a single 100 row, so the
            // modules are equal.
            Assert.True(strategy.CompareChildren(module(subject("G100", 40, 1) + subject("G100", 60, 1)), module(subject("G100", 100, 1))));
            // Here G100 totals 100 against 90, so the modules differ.
            Assert.False(strategy.CompareChildren(module(subject("G100", 100, 1)), module(subject("G100", 90, 1) + subject("G200", 10, 1))));
            // A subject on one side only makes the modules differ.
            Assert.False(strategy.CompareChildren(module(subject("G100", 100, 1)), module(subject("G100", 100, 1) + subject("G200", 10, 1))));
            // The same one-sided subject with the sides swapped also makes the modules differ.
            Assert.False(strategy.CompareChildren(module(subject("G100", 100, 1) + subject("G200", 10, 1)), module(subject("G100", 100, 1))));
        }

        [Fact]
        public void Vennomatic_KeepsAnUnpairedDuplicateOfB()
        {
            // a holds one "x" and b two: one pair goes to AAndB and b's second "x" is kept in
            // BNotA. Initialise runs before the sets are read.
            var venn = new Vennomatic<string>(new[] { "x" }, new[] { "x", "x" });
            venn.Initialise();

            Assert.Single(venn.AAndB);
            Assert.Equal(new[] { "x" }, venn.BNotA);
        }

        [Fact]
        public void Providers_ShareOneRootAndMatchPathsFromIt()
        {
            var equality = new ElementEqualityStrategyProvider();
            var ignoreCase = new CaseInsensitiveElementEqualityStrategy();
            equality.RegisterStrategy("Institution/Student/SURNAME", ignoreCase);

            // A registered path matches a longer path that ends with it.
            Assert.Same(ignoreCase, equality.GetEqualityStrategy("Wrapper/Institution/Student/SURNAME"));
            Assert.Null(equality.GetEqualityStrategy("Institution/Student/FNAMES"));
            // Once Institution is the root, a path from another root throws
            // ConfigurationErrorsException.
            Assert.Throws<ConfigurationErrorsException>(() => equality.RegisterStrategy("Return/Module", ignoreCase));
            // Leading, trailing and doubled slashes are accepted, and the path matches
            // "Institution/Module".
            equality.RegisterStrategy("/Institution//Module/", ignoreCase);
            Assert.Same(ignoreCase, equality.GetEqualityStrategy("Institution/Module"));
            Assert.True(ignoreCase.CompareValues("McDonald", "MCDONALD"));

            var identity = new ElementIdentityStrategyProvider();
            var modid = new SimpleElementIdentityStrategy(new[] { "MODID" });
            identity.RegisterStrategy("/Institution/Module", modid);
            Assert.Same(modid, identity.GetIdentityStrategy("Institution/Module"));
            // A path with no registered identity strategy falls back to
            // DefaultElementIndentityStrategy.
            Assert.IsType<DefaultElementIndentityStrategy>(identity.GetIdentityStrategy("Institution/Student"));
        }

        [Fact]
        public void Configuration_ReadsAnIdentityTypeNameAsWritten()
        {
            var file = Path.Combine(_folder, "app.config");
            File.WriteAllText(file, "<configuration><configSections><section name=\"Amalgamation\" type=\"Lorvivo.AmalgamationTool.Configuration.AmalgamationSection, LorvivoAmalgamationTool\" /></configSections>"
                + "<Amalgamation><Strategies><Item XPath=\"Institution/Student\"><Identity TypeName=\"DefaultElementIndentityStrategy\" /></Item></Strategies></Amalgamation></configuration>");
            // Reads this file instead of the test host's own configuration file.
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);

            var item = ((AmalgamationSection)configuration.GetSection("Amalgamation")).Strategies.Cast<Item>().Single();
            // TypeName comes back exactly as written, with no qualification added.
            Assert.Equal("DefaultElementIndentityStrategy", item.Identity.TypeName);
        }

        [Fact]
        public void CustomStrategies_AreFoundByShortNameAndMustBeStrategies()
        {
            var manager = new CustomStrategyManager();

            // A short class name is enough to create the strategy.
            Assert.IsType<ModuleElementEqualityStrategy>(manager.GetEqualityStrategy("ModuleElementEqualityStrategy"));
            // Asking for an equality strategy as an identity strategy throws instead of returning
            // it.
            var ex = Assert.Throws<ConfigurationErrorsException>(() => manager.GetIdentityStrategy("ModuleElementEqualityStrategy"));
            Assert.Contains("doesn't implement IElementIdentityStrategy", ex.Message);
        }

        [Fact]
        public void SchemaManager_CachesAFileSchemaAndFailsWhenNeitherSourceNorCacheExists()
        {
            var xsd = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "C13051.xsd");
            var name = "test-" + Guid.NewGuid().ToString("N");
            // The cache lives under ApplicationData in a folder named after the manager; the
            // unique name keeps runs apart, and finally deletes it.
            var cache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LORVIVO", "Amalgamation Tool", "Schema", name);
            try
            {
                // A file URI serves as the update source, so no network is needed.
                var manager = new SchemaManager { Name = name, UpdateUris = new List<Uri> { new Uri(xsd) } };
                manager.CheckForUpdates();
                Assert.True(File.Exists(Path.Combine(cache, "C13051.xsd")));
                Assert.Contains(manager.SchemaSet.GlobalElements.Names.Cast<System.Xml.XmlQualifiedName>(), n => n.Name == "Institution");
                using (var reader = System.Xml.XmlReader.Create(Path.Combine(cache, "state.xml")))
                {
                    var state = ((SchemaManagerState)new XmlSerializer(typeof(SchemaManagerState)).Deserialize(reader)).SchemaStates.Single();
                    // The last successful connection is stored as UTC in the cached state file.
                    Assert.Equal(DateTimeKind.Utc, state.LastSuccessfulConnection.Kind);
                }
                // With a default DateTime the client returns the file's bytes unchanged.
                Assert.Equal(File.ReadAllBytes(xsd), new SchemaWebClient(default(DateTime)).DownloadData(new Uri(xsd)));

                manager = new SchemaManager { Name = name, UpdateUris = new List<Uri> { new Uri(Path.Combine(_folder, "missing.xsd")) } };
                // A source file that does not exist makes CheckForUpdates throw a plain Exception
                // with the asserted message prefix.
                var ex = Assert.Throws<Exception>(() => manager.CheckForUpdates());
                Assert.StartsWith("An occured while updating", ex.Message);
            }
            finally
            {
                Directory.Delete(cache, true);
            }
        }

        [Fact]
        public void TraceService_GivesOneCriticalSourcePerName()
        {
            // Disposing flushes and closes every source the service created.
            using (ITraceService service = new TraceService())
            {
                Assert.Same(service["Application"], service["Application"]);
                Assert.Equal(SourceLevels.Critical, service["Application"].Switch.Level);
                // The object indexer goes through GetType, so an instance and its type share one
                // source, named by the type's full name.
                Assert.Same(service[typeof(SchemaManager)], service[new SchemaManager()]);
                Assert.Equal(typeof(SchemaManager).FullName, service[typeof(SchemaManager)].Name);
            }
        }

        [Fact]
        public void Telemetry_ReadsTheProviderFromTheMergedFile()
        {
            var merged = Path.Combine(_folder, "merged.xml");
            // RECID and two UKPRN values; the asserted provider pairs RECID with the last UKPRN,
            // giving "13051 - 10000001".
            File.WriteAllText(merged, "<Institution><RECID>13051</RECID><UKPRN>1234</UKPRN><UKPRN>10000001</UKPRN></Institution>");

            Assert.Equal("13051 - 10000001", new TelemetryLogger().GetProviderFromMergeFile(merged));
            // A file that does not exist yields the fallback text rather than an exception.
            Assert.Equal("Unidentifiable - Unidentifiable", new TelemetryLogger().GetProviderFromMergeFile(Path.Combine(_folder, "none.xml")));
        }

        [Fact]
        public void ErrorCsv_QuotesFieldsAndSplitsTheLocationConditionsIntoColumns()
        {
            var identity = new ElementIdentityStrategyProvider();
            identity.RegisterStrategy("Institution/Student", new SimpleElementIdentityStrategy(new[] { "HUSID", "SURNAME" }));
            Register(identity, null);
            // The surname holds a double quote so the export must escape it.
            var student = XElement.Parse("<Institution><Student><HUSID>1</HUSID><SURNAME>O\"Neil</SURNAME></Student></Institution>").Element("Student");

            var csv = Path.Combine(_folder, "errors.csv");
            // ErrorTabPage is a control, so it is built on the harness's STA thread; calling
            // OnUiThread also runs AppHarness's static constructor.
            AppHarness.OnUiThread(() =>
            {
                var page = new ErrorTabPage { BaseName = "Errors" };
                page.ShowError(new IdentityError(ErrorLevel.Error, "Say \"hi\"", student));
                page.Save(File.Create(csv));
            });

            // Every field is quoted with inner quotes doubled; the header names five columns but
            // the row has seven, because each identity condition, HUSID=1 and SURNAME=O"Neil, gets
            // its own column after InstancePath.
            Assert.Equal(new[] {
                "Filename,Message,LineNumber,LinePosition,InstancePath",
                "\"N/A\",\"IdentityError (Error) - Say \"\"hi\"\" At:\",\"0\",\"0\",\"Institution/Student[HUSID=1 and SURNAME=O\"\"Neil]\",\"HUSID=1\",\"SURNAME=O\"\"Neil\"" },
                File.ReadAllLines(csv));
        }
    }
}
