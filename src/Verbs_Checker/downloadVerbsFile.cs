/*
 * Offers to fetch a default verb list over HTTP into the user's application data folder, then
 * writes a two-line config file. Download and "No, thanks" both write the same config: the path of
 * the verb file and a "Download at startup" flag. The flag is false when "Don't show this again"
 * is ticked and true otherwise. A successful download saves the file beside the executable, moves
 * it into the Verbs folder, writes the config and closes. A network error shows the message and
 * leaves the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Deployment.Application;
using System.IO;
using System.Net;

namespace Verbs_Checker
{
    public class downloadVerbsFile : Form
    {
        public string ruta;
        public Button downloadB = new Button();
        /// <summary>
        /// One client instance serves every download attempt made from this dialog.
        /// </summary>
        public WebClient downloadVerbs = new WebClient();
        public Label label1 = new Label();
        public Label label2 = new Label();
        public CheckBox checkBox1 = new CheckBox();
        public CheckBox checkBox2 = new CheckBox();
        /// <summary>
        /// Handled through Click rather than LinkClicked, so a click anywhere on the label declines
        /// the download.
        /// </summary>
        public LinkLabel exitLabel = new LinkLabel();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));

        public downloadVerbsFile()
        {
            Icon = (Icon)resources.GetObject("$this.Icon");
            Text = "Download Verbs";
            Size = new Size(490, 240);
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterScreen;

            //Label1
            label1.Text = "Would you like to download default Verbs File?";
            label1.Location = new Point(88, 32);
            label1.Size = new Size(275, 13);

            //downloadB
            downloadB.Text = "Download";
            downloadB.Click += new System.EventHandler(this.downloadB_Click);
            downloadB.Location = new Point(144, 64);
            downloadB.Size = new Size(168, 40);

            //label2
            label2.Visible = false;
            label2.Text = "Downloading...";
            label2.Location = new Point(192, 120);
            label2.Size = new Size(80, 13);

            //checkBox1
            checkBox1.Text = "Don't show this again";
            checkBox1.Checked = false;
            checkBox1.Location = new Point(16, 144);
            checkBox1.Size = new Size(190, 17);

            //exitLabel
            exitLabel.Text = "No, thanks";
            exitLabel.Location = new Point(384, 168);
            exitLabel.Size = new Size(64, 13);
            exitLabel.Click += new System.EventHandler(this.exitLabel_Click);
            Controls.Add(downloadB);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(checkBox1);
            Controls.Add(exitLabel);
        }

        private void exitLabel_Click(object sender, EventArgs e)
        {
            // The two branches differ only in the value of the "Download at startup" line.
            if (checkBox1.Checked)
            {
                // This StreamWriter constructor creates or overwrites the file but does not create
                // folders, so the application folder under ApplicationData must already exist.
                StreamWriter config = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker/config.properties");
                // Config format is one "key: value" pair per line: the default verb file path
                // first, then the startup flag.
                config.WriteLine("Default Verbs File: " + Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker/Verbs/VerbsList.xml");
                config.WriteLine("Download at startup: false");
                config.Close();
            }
            else
            {
                StreamWriter config = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker/config.properties");
                config.WriteLine("Default Verbs File: " + Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker/Verbs/VerbsList.xml");
                config.WriteLine("Download at startup: true");
                config.Close();
            }
            // Reached after either branch, so declining always leaves a fresh config behind.
            Close();
        }

        /// <summary>
        /// DownloadFile is synchronous, so the dialog does not respond until the whole file has
        /// arrived or the call fails.
        /// </summary>
        private void downloadB_Click(object sender, EventArgs e)
        {
            downloadB.Enabled = false;
            label2.Visible = true;
            // When VERBS_BASE_URL is set, its value replaces the built-in base. The file name is
            // appended directly, so the base must end with a slash; a base ending in "/files/"
            // yields ".../files/VerbsList.xml".
            string baseUrl = Environment.GetEnvironmentVariable("VERBS_BASE_URL") ?? "https://dl.dropboxusercontent.com/s/SHARE_ID/";
            string fileName = "VerbsList.xml";
            string downloadUrl = baseUrl + fileName;
            // Application.StartupPath is the executable's folder, so the program needs write
            // access there for the temporary copy.
            string rutaOrigen = Path.Combine(Application.StartupPath, fileName);
            // Saved at rutaOrigen, where the move below reads it, whatever the working directory. A
            // failed download leaves the dialog open for another try or "No, thanks".
            try
            {
                downloadVerbs.DownloadFile(downloadUrl, rutaOrigen);
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Message, Text);
                label2.Visible = false;
                downloadB.Enabled = true;
                return;
            }
            // Same path that both config branches record as the default verb file.
            string rutaDestino = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker/Verbs/VerbsList.xml";
            // File.Move throws if the destination file already exists, so an older list is
            // deleted first. It still throws if the Verbs folder is missing.
            File.Delete(rutaDestino);
            File.Move(rutaOrigen, rutaDestino);
            // Written only after the file is in place, so a config created by this path refers to
            // a file that exists.
            if (checkBox1.Checked)
            {
                StreamWriter config = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker/config.properties");
                config.WriteLine("Default Verbs File: " + Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker/Verbs/VerbsList.xml");
                config.WriteLine("Download at startup: false");
                config.Close();
            }
            else
            {
                StreamWriter config = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker/config.properties");
                config.WriteLine("Default Verbs File: " + Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/GarreTor Apps/Verbs Checker/Verbs/VerbsList.xml");
                config.WriteLine("Download at startup: true");
                config.Close();
            }
            // Closing here ends the dialog only after the move and the config write have both
            // finished.
            Close();
        }
    }
}
