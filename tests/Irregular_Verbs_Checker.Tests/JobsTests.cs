/*
 * Drives each user job through the real windows, built the way Program builds them, with a fresh
 * settings folder for every test. Setup writes the config and the list, Start builds Form1 and
 * pumps messages so its windows appear, and Answering runs a blocking call while a WinForms timer
 * finds the dialog that call opens and acts on it. Tests run one at a time because environment
 * variables, the current directory and Application.OpenForms belong to the whole process. Dispose
 * closes what a test left open before the next one starts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Verbs_Checker;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Irregular_Verbs_Checker.Tests
{
    /// <summary>
    /// Each job through the real windows, as Form1 joins them. Every test has its own
    /// XDG_CONFIG_HOME, which Mono takes as ApplicationData.
    /// </summary>
    public class JobsTests : IDisposable
    {
        /// <summary>
        /// The app folder under this test's home; it is the same path Form1 builds from
        /// ApplicationData, so files written here are the ones Form1 reads.
        /// </summary>
        readonly string carpeta;

        public JobsTests()
        {
            // A new Guid gives each test an empty home. Without a config, Form1 would show the
            // download offer, unless Setup writes one first.
            string home = Path.Combine(Path.GetTempPath(), "verbs-test-" + Guid.NewGuid());
            // This must be set before any Form1 is built, because Form1 reads ApplicationData in
            // its constructor.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            carpeta = Path.Combine(home, "GarreTor Apps/Verbs Checker");
        }

        public void Dispose()
        {
            // Latest first, so that the main window is still open when the test's window closes.
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                form.Close();
            }
            // Lets the queued close messages run before the next test changes the environment.
            Application.DoEvents();
        }

        /// <summary>
        /// Writes a config that asks for no download, naming the list file, and the list when given.
        /// </summary>
        string Setup(string verbsXml, string fileName = "VerbsList.xml")
        {
            // The full path goes into the config because Form1 takes everything after "Default
            // Verbs File: " as the path of the list.
            string ruta = carpeta + "/Verbs/" + fileName;
            Directory.CreateDirectory(carpeta + "/Verbs");
            // With a config present and no "Download at startup: true", Form1's condition is false
            // and it skips the offer.
            File.WriteAllText(carpeta + "/config.properties", "Default Verbs File: " + ruta + "\nDownload at startup: false\n");
            // A null list leaves the file absent, so Form1 creates it as "<verbs />".
            if (verbsXml != null)
            {
                File.WriteAllText(ruta, verbsXml);
            }
            return ruta;
        }

        static string Verbs(params string[] rows)
        {
            // Each row is split on '|' into four values, e.g. "go|went|gone|ir" becomes
            // <verb><infinitive>go</infinitive>…<meaning>ir</meaning></verb>. Values go in as they
            // are, so rows need four parts and no '<' or '&'.
            return "<verbs>" + string.Concat(rows.Select(row => row.Split('|')).Select(v =>
                "<verb><infinitive>" + v[0] + "</infinitive><past>" + v[1] + "</past><participle>" + v[2] +
                "</participle><meaning>" + v[3] + "</meaning></verb>")) + "</verbs>";
        }

        static Form1 Start()
        {
            // The constructor has already loaded the verbs; Show and DoEvents create the window
            // and run its pending messages.
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Runs modal and answers with act the window that find gives while it runs; says whether
        /// that window came.
        /// </summary>
        static bool Answering<T>(Action modal, Func<T> find, Action<T> act) where T : Form
        {
            bool came = false;
            // A WinForms timer ticks on the UI thread, and ShowDialog keeps pumping messages, so
            // act runs while the modal window is still open.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T window = find();
                if (window != null)
                {
                    // Stopped before act, so a modal window opened inside act cannot start a
                    // second answer.
                    timer.Stop();
                    came = true;
                    act(window);
                }
            };
            timer.Start();
            // If modal returns without the window ever being found, came stays false; e.g. a
            // config with "Download at startup: false" never shows the offer.
            modal();
            timer.Dispose();
            return came;
        }

        /// <summary>
        /// Starts Form1 and answers its download offer with act; says whether the offer came.
        /// </summary>
        static bool StartAnswering(Action<downloadVerbsFile> act, out Form1 form)
        {
            Form1 started = null;
            // Form1's constructor runs the offer's ShowDialog, so building Form1 is itself the
            // modal call.
            bool offered = Answering(() => started = Start(), () => Application.OpenForms.OfType<downloadVerbsFile>().FirstOrDefault(), act);
            // An out parameter cannot be assigned inside a lambda, hence the local.
            form = started;
            return offered;
        }

        static T Opened<T>() where T : Form
        {
            Application.DoEvents();
            // Last gives the most recent window of that type, e.g. the second test window when one
            // was closed before.
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>
        /// Raises a control's event as the user's key or focus change would.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e)
        {
            // OnClick, OnKeyDown and OnLostFocus are protected members of Control, so reflection
            // calls them just as user input would.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        static string[] Rows(ListView list)
        {
            // The subitems are joined with '|' in column order, the same shape as the Verbs rows,
            // so the two compare directly.
            return list.Items.Cast<ListViewItem>().Select(item =>
                string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text))).ToArray();
        }

        static addVerb OpenAddVerb(Form1 form)
        {
            form.addVerbs.PerformClick();
            return Opened<addVerb>();
        }

        int VerbCount(string ruta)
        {
            // Counts the verbs on disk, apart from Form1's array.
            return XDocument.Load(ruta).Root.Elements("verb").Count();
        }

        string Config()
        {
            return File.ReadAllText(carpeta + "/config.properties");
        }

        [Fact]
        public void Start_LoadsTheListTheConfigNames()
        {
            // A name other than VerbsList.xml shows that the path in the config wins over the
            // default.
            Setup(Verbs("go|went|gone|ir", "be|was/were|been|ser, estar"), "Mine.xml");
            Form1 form = Start();
            Assert.Equal(2, form.verbsLength);
            Assert.Equal(new[] { "be", "was/were", "been", "ser, estar" }, Enumerable.Range(0, 4).Select(i => form.verbs[1, i]));
            Assert.True(form.startTest.Enabled);
        }

        [Fact]
        public void Start_WritesAnEmptyListWhenTheFileIsMissing()
        {
            // A missing file leads to an empty list with zero verbs, and Start test is disabled.
            string ruta = Setup(null);
            Form1 form = Start();
            Assert.Equal(0, VerbCount(ruta));
            Assert.Equal(0, form.verbsLength);
            Assert.False(form.startTest.Enabled);
        }

        [Fact]
        public void Download_BringsTheListWhichFormLoads_AndReplacesItTheNextTime()
        {
            // Five levels up from the test output folder is the repository root; the shipped list
            // there serves as a file: URL through VERBS_BASE_URL.
            string shipped = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/Verbs_Checker/Verbs/"));
            // Started from another folder than the program's own.
            Environment.CurrentDirectory = Path.GetTempPath();
            string ruta = carpeta + "/Verbs/VerbsList.xml";
            Form1 form;

            // A failed download is told in a message and the button can be pressed again.
            bool told = false;
            Assert.True(StartAnswering(offer =>
            {
                // A folder without the list, so the first download fails.
                Environment.SetEnvironmentVariable("VERBS_BASE_URL", new Uri(shipped + "missing/").AbsoluteUri);
                // The failure message is the other open form that has the offer's title; it is
                // answered by an Answering nested inside the modal offer.
                told = Answering(offer.downloadB.PerformClick, () => Application.OpenForms.Cast<Form>().LastOrDefault(f => f != offer && f.Text == offer.Text), message => message.Close());
                Assert.True(offer.downloadB.Enabled);
                Environment.SetEnvironmentVariable("VERBS_BASE_URL", new Uri(shipped).AbsoluteUri);
                offer.downloadB.PerformClick();
            }, out form));
            Assert.True(told);
            Assert.Equal(File.ReadAllText(shipped + "VerbsList.xml"), File.ReadAllText(ruta));
            // The box was left unticked, so the config written says true.
            Assert.Equal("Default Verbs File: " + ruta + "\nDownload at startup: true\n", Config().Replace("\r", ""));
            Assert.Equal(VerbCount(ruta), form.verbsLength);
            form.Close();

            // Left unticked, the offer comes again, and a second download replaces the list.
            File.WriteAllText(ruta, Verbs("go|went|gone|ir"));
            // Ticking the box makes the download write "false".
            Assert.True(StartAnswering(offer => { offer.checkBox1.Checked = true; offer.downloadB.PerformClick(); }, out form));
            Assert.Equal(File.ReadAllText(shipped + "VerbsList.xml"), File.ReadAllText(ruta));
            Assert.Contains("Download at startup: false", Config());
            form.Close();

            // Now no offer comes, so StartAnswering returns false and act never runs.
            Assert.False(StartAnswering(offer => offer.Close(), out form));
        }

        [Fact]
        public void Decline_OffersAgainUntilTheBoxIsTicked()
        {
            Form1 form;
            // The exit label declines the download, which leaves an empty list.
            Assert.True(StartAnswering(offer => Raise(offer.exitLabel, "OnClick", EventArgs.Empty), out form));
            Assert.Equal(0, form.verbsLength);
            form.Close();

            Assert.True(StartAnswering(offer => { offer.checkBox1.Checked = true; Raise(offer.exitLabel, "OnClick", EventArgs.Empty); }, out form));
            Assert.Contains("Download at startup: false", Config());
            form.Close();

            Assert.False(StartAnswering(offer => offer.Close(), out form));
        }

        [Fact]
        public void SeeVerbs_SortsSearchesInAllColumnsAndRestores()
        {
            // The file is unsorted on purpose; the list view shows the verbs sorted by infinitive.
            Setup(Verbs("write|wrote|written|escribir", "be|was/were|been|ser, estar", "go|went|gone|ir", "arise|arose|arisen|surgir"));
            Start().seeVerbs.PerformClick();
            verVerbos ver = Opened<verVerbos>();
            string[] all = { "arise|arose|arisen|surgir", "be|was/were|been|ser, estar", "go|went|gone|ir", "write|wrote|written|escribir" };
            Assert.Equal(all, Rows(ver.verbsLV));

            // "W" matches was/were, went and write, in different columns; arise, arose, arisen and
            // surgir hold no w. So the search ignores case and looks at every column.
            ver.searchTB.Text = "W";
            ver.searchB.PerformClick();
            Assert.Equal(new[] { all[1], all[2], all[3] }, Rows(ver.verbsLV));

            ver.searchTB.Text = "";
            // Clearing the box and leaving it shows the full list again.
            Raise(ver.searchTB, "OnLostFocus", EventArgs.Empty);
            Assert.Equal(all, Rows(ver.verbsLV));
        }

        [Fact]
        public void AddVerb_EnterInMeaningSavesAndReloadsTheMainWindow()
        {
            string ruta = Setup(Verbs("go|went|gone|ir"));
            Form1 form = Start();
            addVerb add = OpenAddVerb(form);
            add.infinitiveBox.Text = "be";
            add.pastBox.Text = "was/were";
            add.participleBox.Text = "been";
            add.meaningBox.Text = "ser, estar";
            Raise(add.meaningBox, "OnKeyDown", new KeyEventArgs(Keys.Enter));

            Assert.Equal(2, VerbCount(ruta));
            // The new verb is added after the existing ones, in file order.
            Assert.Equal(new[] { "go|went|gone|ir", "be|was/were|been|ser, estar" }, Rows(add.verbsLV));
            Assert.Equal(2, form.verbsLength);
            Assert.Equal("be", form.verbs[1, 0]);
        }

        [Fact]
        public void EditVerb_RewritesTheSelectedVerbOfTwoWithOneInfinitive()
        {
            // Both verbs share the infinitive "lie", so the edit has to change the selected row,
            // not the first row with that infinitive.
            string ruta = Setup(Verbs("lie|lay|lain|yacer", "lie|lied|lied|mentir"));
            Form1 form = Start();
            addVerb add = OpenAddVerb(form);
            add.verbsLV.Items[1].Selected = true;
            add.edit.PerformClick();
            Assert.Equal("lied", add.pastBox.Text);
            add.meaningBox.Text = "mentir, engañar";
            add.add.PerformClick();

            Assert.Equal(new[] { "lie|lay|lain|yacer", "lie|lied|lied|mentir, engañar" }, Rows(add.verbsLV));
            Assert.Equal(2, VerbCount(ruta));
            Assert.Equal("mentir, engañar", form.verbs[1, 3]);
        }

        [Fact]
        public void DeleteVerb_ByButtonAndByKey_AndClosingReloadsTheMainWindow()
        {
            string ruta = Setup(Verbs("go|went|gone|ir", "be|was/were|been|ser, estar"));
            Form1 form = Start();
            addVerb add = OpenAddVerb(form);
            add.verbsLV.Items[0].Selected = true;
            add.delete.PerformClick();
            Assert.Equal(new[] { "be|was/were|been|ser, estar" }, Rows(add.verbsLV));

            add.verbsLV.Items[0].Selected = true;
            Raise(add.verbsLV, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Empty(Rows(add.verbsLV));
            Assert.Equal(0, VerbCount(ruta));

            // Closing the add window reloads Form1, which now holds zero verbs.
            add.Close();
            Assert.Equal(0, form.verbsLength);
            Assert.False(form.startTest.Enabled);
        }

        /// <summary>
        /// Takes a test of every loaded verb: finds each row's verb by its clue, types the answers
        /// that answer gives for it and presses Enter in the Meaning box, then finishes the test.
        /// </summary>
        static examen TakeTest(Form1 form, Func<string, string[]> answer)
        {
            form.startTest.PerformClick();
            examen test = Opened<examen>();
            // Asking for all loaded verbs makes the loop answer each verb once.
            test.numeroVerbosTest.Value = form.verbsLength;
            test.startTest.PerformClick();
            for (int i = 0; i < form.verbsLength; i++)
            {
                ListViewItem row = test.verbsLV.SelectedItems[0];
                // Each row shows one filled cell as the clue. Single requires the clue to match
                // exactly one verb in some column, so test data must keep clues unique.
                string clue = row.SubItems.Cast<ListViewItem.ListViewSubItem>().Single(sub => sub.Text != "").Text;
                int verb = Enumerable.Range(0, form.verbsLength).Single(v => Enumerable.Range(0, 4).Any(c => form.verbs[v, c] == clue));
                string[] answers = answer(form.verbs[verb, 0]);
                test.infinitiveBox.Text = answers[0];
                test.pastBox.Text = answers[1];
                test.participleBox.Text = answers[2];
                test.meaningBox.Text = answers[3];
                Raise(test.meaningBox, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            }
            test.endTest.PerformClick();
            return test;
        }

        [Fact]
        public void Test_ScoresTheAnswersAndShowsTheMainWindowOnClose()
        {
            Setup(Verbs("go|went|gone|ir", "write|wrote|written|escribir", "be|was/were|been|ser, estar"));
            Form1 form = Start();
            examen test = TakeTest(form, infinitive => Enumerable.Range(0, form.verbsLength)
                .Where(v => form.verbs[v, 0] == infinitive).Select(v => Enumerable.Range(0, 4).Select(c => form.verbs[v, c]).ToArray()).Single());
            Assert.False(form.Visible);
            // All three answered right gives "3 / 3" in green.
            Assert.Equal("3 / 3", test.label2.Text);
            Assert.Equal(Color.Green, test.label2.ForeColor);

            test.Close();
            Assert.True(form.Visible);
        }

        [Fact]
        public void Test_MarksEitherOrBothOfTwoFormsOrMeanings_AndHalfIsRed()
        {
            Setup(Verbs("be|was/were|been|ser, estar", "get|got|got/gotten|obtener, conseguir"));
            Form1 form = Start();
            // " BE " is accepted despite spaces and case, "were / was" in either order, "estar" as
            // one of two meanings, "gotten" as one of the two participles, and both meanings in
            // swapped order.
            examen test = TakeTest(form, infinitive => infinitive == "be"
                ? new[] { " BE ", "were / was", "been", "estar" }
                : new[] { "get", "got", "gotten", "conseguir, obtener" });
            Assert.Equal("2 / 2", test.label2.Text);
            Assert.Equal(Color.Green, test.label2.ForeColor);
            test.Close();

            // One wrong column loses the whole verb, and exactly half is not enough for green.
            test = TakeTest(form, infinitive => infinitive == "be"
                ? new[] { "be", "were", "been", "ser, estar" }
                : new[] { "get", "gotten", "got", "obtener" });
            Assert.Equal("1 / 2", test.label2.Text);
            Assert.Equal(Color.Red, test.label2.ForeColor);
        }

        [Fact]
        public void Credits_OpensFromTheMainWindowAndOkClosesIt()
        {
            Setup(Verbs("go|went|gone|ir"));
            Start().creditsB.PerformClick();
            credits dialog = Opened<credits>();
            // The cerrar button closes the dialog; DoEvents lets the close finish before the
            // check.
            dialog.cerrar.PerformClick();
            Application.DoEvents();
            Assert.DoesNotContain(dialog, Application.OpenForms.Cast<Form>());
        }
    }
}
