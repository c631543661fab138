/*
 * Builds a small fixed-size credits dialog entirely in code: it takes its icon from the main
 * form's resources, lays out five labels and an Ok button at fixed pixel positions, and wires two
 * blue labels to open web pages and the button to close the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Deployment.Application;
using System.Diagnostics;

namespace Verbs_Checker
{
    public class credits : Form
    {
        public Label label1 = new Label();
        public Label label2 = new Label();
        public Label label3 = new Label();
        public Label label4 = new Label();
        public Label label5 = new Label();
        public Button cerrar = new Button();
        /// <summary>
        /// Keyed to Form1's type, so the "$this.Icon" lookup below reads the icon stored with the
        /// main form and this dialog shows the same icon.
        /// </summary>
        ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));

        public credits()
        {
            Icon = (Icon)resources.GetObject("$this.Icon");
            Size = new Size(297, 173);
            CenterToParent();
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Text = "Credits";

            //Label1
            label1.Text = "Software designed by GarreTor.";
            label1.Location = new Point(48, 16);
            label1.Size = new Size(159, 13);

            //Label2
            label2.Text = "Find me on Twitter:";
            label2.Location = new Point(48, 72);
            label2.Size = new Size(100, 13);

            //label3
            label3.Text = "@lanvinor";
            label3.Location = new Point(144, 72);
            label3.Size = new Size(58, 13);
            // Only label3 and label5 get Click handlers; the blue text is the sole visual cue that
            // they open a page.
            label3.Click += new System.EventHandler(this.label3_Click);
            label3.ForeColor = Color.Blue;

            //label 4
            label4.Text = "Web Site:";
            label4.Location = new Point(48, 48);
            label4.Size = new Size(57, 13);

            //label 5
            label5.Text = "garretor.example";
            label5.Location = new Point(104, 48);
            label5.Size = new Size(109, 13);
            label5.Click += new System.EventHandler(this.label5_Click);
            label5.ForeColor = Color.Blue;

            //cerrar
            cerrar.Text = "Ok";
            cerrar.Location = new Point(192, 104);
            cerrar.Size = new Size(80, 24);
            cerrar.Click += new System.EventHandler(this.cerrar_Click);

            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(label4);
            Controls.Add(label5);
            Controls.Add(cerrar);
        }

        private void cerrar_Click(object sender, EventArgs e)
        {
            // Closes just this dialog; the main window stays open.
            Close();
        }

        private void label5_Click(object sender, EventArgs e)
        {
            // Process.Start with a web address hands it to the system's default handler, normally
            // the browser, and returns without waiting.
            Process.Start("http://garretor.example");
        }

        private void label3_Click(object sender, EventArgs e)
        {
            // Same pattern as label5_Click, opening the profile page named on label3.
            Process.Start("http://twitter.com/lanvinor");
        }
    }
}
