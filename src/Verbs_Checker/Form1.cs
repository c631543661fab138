using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Verbs_Checker
{
    /// <summary>
    /// Main window. Loads the verbs file into an array that it hands to the other windows. The
    /// other windows find it by its name, "Form1", and take their icon from its resources.
    /// </summary>
    public class Form1 : Form
    {
        public string ruta;
        public int verbsLength;
        public string[,] verbs = new string[300, 4];
        public Button startTest = new Button();
        public Button seeVerbs = new Button();
        public Button addVerbs = new Button();
        public Button creditsB = new Button();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));

        /// <summary>
        /// On first start, or while the config asks for it, the download offer comes first. The
        /// verbs file is the one the config names, created empty when it does not exist.
        /// </summary>
        public Form1()
        {
            Name = "Form1";
            Icon = (Icon)resources.GetObject("$this.Icon");
            Text = "Irregular Verbs Checker";
            Size = new Size(260, 250);
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterScreen;

            string carpeta = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker";
            string config = carpeta + "/config.properties";
            // downloadVerbsFile writes the config here and moves the list into Verbs.
            Directory.CreateDirectory(carpeta + "/Verbs");
            if (!File.Exists(config) || File.ReadAllText(config).Contains("Download at startup: true"))
            {
                new downloadVerbsFile().ShowDialog();
            }
            ruta = carpeta + "/Verbs/VerbsList.xml";
            if (File.Exists(config))
            {
                foreach (string line in File.ReadAllLines(config))
                {
                    if (line.StartsWith("Default Verbs File: "))
                    {
                        ruta = line.Substring("Default Verbs File: ".Length);
                    }
                }
            }
            // An empty list lets Add Verb start one.
            if (!File.Exists(ruta))
            {
                File.WriteAllText(ruta, "<verbs />");
            }

            //startTest
            startTest.Text = "Start test";
            startTest.Location = new Point(56, 24);
            startTest.Size = new Size(136, 32);
            startTest.Click += new System.EventHandler(this.startTest_Click);

            //seeVerbs
            seeVerbs.Text = "See verbs";
            seeVerbs.Location = new Point(56, 64);
            seeVerbs.Size = new Size(136, 32);
            seeVerbs.Click += new System.EventHandler(this.seeVerbs_Click);

            //addVerbs
            addVerbs.Text = "Add verbs";
            addVerbs.Location = new Point(56, 104);
            addVerbs.Size = new Size(136, 32);
            addVerbs.Click += new System.EventHandler(this.addVerbs_Click);

            //creditsB
            creditsB.Text = "Credits";
            creditsB.Location = new Point(56, 160);
            creditsB.Size = new Size(136, 24);
            creditsB.Click += new System.EventHandler(this.creditsB_Click);

            Controls.Add(startTest);
            Controls.Add(seeVerbs);
            Controls.Add(addVerbs);
            Controls.Add(creditsB);
            CargarVerbos();
        }

        /// <summary>
        /// Reads every verb of the file into the array, in file order. The test needs at least
        /// one verb, so Start test is enabled only while there is one.
        /// </summary>
        public void CargarVerbos()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ruta);
            XmlNodeList verbos = doc.SelectNodes("verbs/verb");
            verbsLength = verbos.Count;
            for (int i = 0; i < verbos.Count; i++)
            {
                XmlNode verb = verbos.Item(i);
                verbs[i, 0] = verb.SelectSingleNode("infinitive").InnerText;
                verbs[i, 1] = verb.SelectSingleNode("past").InnerText;
                verbs[i, 2] = verb.SelectSingleNode("participle").InnerText;
                verbs[i, 3] = verb.SelectSingleNode("meaning").InnerText;
            }
            startTest.Enabled = verbsLength > 0;
        }

        /// <summary>
        /// The main window hides during the test; closing the test shows it again.
        /// </summary>
        private void startTest_Click(object sender, EventArgs e)
        {
            Hide();
            new examen(ruta, verbs, verbsLength).Show();
        }

        private void seeVerbs_Click(object sender, EventArgs e)
        {
            new verVerbos(ruta, verbsLength, verbs).Show();
        }

        private void addVerbs_Click(object sender, EventArgs e)
        {
            new addVerb(ruta, verbs, verbsLength).Show();
        }

        private void creditsB_Click(object sender, EventArgs e)
        {
            new credits().Show();
        }
    }
}
