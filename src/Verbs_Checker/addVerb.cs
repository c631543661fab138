/*
 * Edits the verb list kept in the XML file whose path is passed in. Each change loads the file,
 * alters the document and saves it straight back, then refills the list view from disk. Four text
 * boxes with gray hint text hold a verb's infinitive, past simple, past participle and meaning.
 * Enter steps from box to box, and on the last box it presses Add. Add either appends a new verb
 * element or, after Edit has copied a selected row into the boxes, rewrites that element in place;
 * rows are matched to elements by comparing all four fields. The main Form1 window is told to
 * reload through CargarVerbos after each Add and again when this window closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Deployment.Application;
using System.Xml;

namespace Verbs_Checker
{
    public class addVerb : Form
    {
        /// <summary>
        /// Path of the XML file that every handler loads and saves. The document must have a root
        /// named "verbs" holding "verb" elements, and each of these needs infinitive, past,
        /// participle and meaning children, or reading InnerText on the missing node throws.
        /// </summary>
        public string ruta;
        /// <summary>
        /// Overwritten with the element count each time cargarVerbosLV runs.
        /// </summary>
        public int verbsLength;
        public TextBox infinitiveBox = new TextBox();
        public TextBox pastBox = new TextBox();
        public TextBox participleBox = new TextBox();
        public TextBox meaningBox = new TextBox();
        public Button add = new Button();
        public Button edit = new Button();
        public Button delete = new Button();
        public ListView verbsLV = new ListView();
        /// <summary>
        /// The constructor assigns the caller's array to this field, so the 300-by-4 array created
        /// here is replaced by a reference to the caller's array.
        /// </summary>
        public string[,] verbs = new string[300, 4];
        /// <summary>
        /// Mode switch for Add: false appends a new element, true rewrites the element matching the
        /// selected row. edit_Click sets it and newVerb clears it after an edit.
        /// </summary>
        public bool editVerb = false;
        ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));

        public addVerb(string path, string[,] verbos, int numeroVerbos)
        {
            Icon = (Icon)resources.GetObject("$this.Icon");
            Text = "Add Verb";
            Size = new Size(683, 417);
            MaximizeBox = false;
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterScreen;
            // Closing the window, by any route, makes the main form reload its verbs.
            FormClosing += new FormClosingEventHandler(this.addVerb_FormClosing);
            ruta = path;
            verbsLength = numeroVerbos;
            verbs = verbos;

            //edit
            edit.Click += new System.EventHandler(this.edit_Click);
            edit.Text = "Edit Verb";
            edit.Location = new Point(16, 344);
            edit.Size = new Size(112, 24);

            //delete
            delete.Click += new System.EventHandler(this.delete_Click);
            delete.Text = "Delete Verb";
            delete.Location = new Point(536, 344);
            delete.Size = new Size(112, 24);

            //infinitiveBox
            infinitiveBox.Location = new Point(16, 24);
            infinitiveBox.Size = new Size(156, 20);
            infinitiveBox.Text = "Infinitive";
            infinitiveBox.ForeColor = Color.Gray;
            infinitiveBox.GotFocus += new System.EventHandler(this.infinitiveBox_GotFocus);
            infinitiveBox.LostFocus += new System.EventHandler(this.infinitiveBox_LostFocus);
            infinitiveBox.KeyDown += new KeyEventHandler(infinitiveBox_KeyDown);

            //pastBox
            pastBox.Location = new Point(176, 24);
            pastBox.Size = new Size(156, 20);
            pastBox.Text = "Past Simple";
            pastBox.ForeColor = Color.Gray;
            pastBox.GotFocus += new System.EventHandler(this.pastBox_GotFocus);
            pastBox.LostFocus += new System.EventHandler(this.pastBox_LostFocus);
            pastBox.KeyDown += new KeyEventHandler(pastBox_KeyDown);

            //participleBox
            participleBox.Location = new Point(336, 24);
            participleBox.Size = new Size(156, 20);
            participleBox.Text = "Past Participle";
            participleBox.ForeColor = Color.Gray;
            participleBox.GotFocus += new System.EventHandler(this.participleBox_GotFocus);
            participleBox.LostFocus += new System.EventHandler(this.participleBox_LostFocus);
            participleBox.KeyDown += new KeyEventHandler(participleBox_KeyDown);

            //meaningBox
            meaningBox.Location = new Point(496, 24);
            meaningBox.Size = new Size(156, 20);
            meaningBox.Text = "Meaning";
            meaningBox.ForeColor = Color.Gray;
            meaningBox.GotFocus += new System.EventHandler(this.meaningBox_GotFocus);
            meaningBox.LostFocus += new System.EventHandler(this.meaningBox_LostFocus);
            meaningBox.KeyDown += new KeyEventHandler(meaningBox_KeyDown);

            //add
            add.Location = new Point(293, 56);
            add.Size = new Size(80, 23);
            add.Text = "Add Verb";
            add.Click += new System.EventHandler(this.add_Click);
            editVerb = false;

            //verbsLV
            verbsLV.Location = new Point(8, 96);
            verbsLV.Size = new Size(648, 240);
            verbsLV.View = View.Details;
            verbsLV.Columns.Add("Infinitive", 156, HorizontalAlignment.Left);
            verbsLV.Columns.Add("Past Simple", 156, HorizontalAlignment.Left);
            verbsLV.Columns.Add("Past Participle", 156, HorizontalAlignment.Left);
            verbsLV.Columns.Add("Meaning", 156, HorizontalAlignment.Left);
            verbsLV.GridLines = true;
            verbsLV.AllowColumnReorder = true;
            verbsLV.FullRowSelect = true;
            verbsLV.Scrollable = true;
            verbsLV.MultiSelect = false;
            verbsLV.KeyDown += new System.Windows.Forms.KeyEventHandler(verbsLV_KeyDown);
            // Fills the list from the file during construction, so the file at path must already
            // exist and parse, or doc.Load throws and the window is never created.
            cargarVerbosLV();

            Controls.Add(add);
            Controls.Add(infinitiveBox);
            Controls.Add(pastBox);
            Controls.Add(participleBox);
            Controls.Add(meaningBox);
            Controls.Add(verbsLV);
            Controls.Add(edit);
            Controls.Add(delete);
            add.Focus();
        }

        

        private void addVerb_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Application.OpenForms finds an open form by its Name and gives null when none
            // matches; the cast expects the main window to be open under the name "Form1".
            Form1 f1 = (Form1)System.Windows.Forms.Application.OpenForms["Form1"];
            f1.CargarVerbos();
        }

        private void verbsLV_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key runs the Delete button's handler. Handled and SuppressKeyPress stop
            // the key from being processed further by the list view.
            if (e.KeyCode == Keys.Delete)
            {
                delete.PerformClick();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void delete_Click(object sender, EventArgs e)
        {
            // The file is read again instead of relying on the list, so the removal works on the
            // current disk contents.
            XmlDocument doc = new XmlDocument();
            doc.Load(ruta);
            XmlElement root = doc.DocumentElement;
            XmlNodeList verbos = doc.SelectNodes("verbs/verb");
            ListViewItem selected = new ListViewItem();
            if (verbsLV.SelectedItems.Count != 0)
            {
                selected = verbsLV.SelectedItems[0];
                foreach (XmlNode verb in verbos)
                {
                    // An element matches only when all four texts equal the row's four cells. If
                    // two elements are identical, break stops after the first one, so one Delete
                    // removes one copy.
                    if (verb.SelectSingleNode("infinitive").InnerText == selected.Text && verb.SelectSingleNode("past").InnerText == selected.SubItems[1].Text && verb.SelectSingleNode("participle").InnerText == selected.SubItems[2].Text && verb.SelectSingleNode("meaning").InnerText == selected.SubItems[3].Text)
                    {
                        // Elements found by "verbs/verb" are direct children of the root, so
                        // RemoveChild on the root detaches them.
                        root.RemoveChild(verb);
                        doc.Save(ruta);
                        // The list must be emptied first because cargarVerbosLV appends rows and
                        // addresses them as Items[i] starting from zero.
                        verbsLV.Items.Clear();
                        cargarVerbosLV();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Switches Add into edit mode and copies the selected verb into the boxes. The boxes turn
        /// black first so the copied text does not look like a hint. Because the boxes no longer
        /// hold their hint text, their GotFocus handlers leave the values in place for editing.
        /// </summary>
        private void edit_Click(object sender, EventArgs e)
        {
            editVerb = true;
            infinitiveBox.ForeColor = Color.Black;
            pastBox.ForeColor = Color.Black;
            participleBox.ForeColor = Color.Black;
            meaningBox.ForeColor = Color.Black;
            XmlDocument doc = new XmlDocument();
            doc.Load(ruta);
            XmlNodeList verbos = doc.SelectNodes("verbs/verb");
            ListViewItem selected = new ListViewItem();
            if (verbsLV.SelectedItems.Count != 0)
            {
                selected = verbsLV.SelectedItems[0];
                foreach (XmlNode verb in verbos)
                {
                    if (verb.SelectSingleNode("infinitive").InnerText == selected.Text && verb.SelectSingleNode("past").InnerText == selected.SubItems[1].Text && verb.SelectSingleNode("participle").InnerText == selected.SubItems[2].Text && verb.SelectSingleNode("meaning").InnerText == selected.SubItems[3].Text)
                    {
                        infinitiveBox.Text = verb.SelectSingleNode("infinitive").InnerText;
                        pastBox.Text = verb.SelectSingleNode("past").InnerText;
                        participleBox.Text = verb.SelectSingleNode("participle").InnerText;
                        meaningBox.Text = verb.SelectSingleNode("meaning").InnerText;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row per verb element in document order and stores the count in verbsLength.
        /// For example, a file with three verbs gives rows 0, 1 and 2, with row i built from
        /// Items[i], which holds only if the list was empty on entry.
        /// </summary>
        private void cargarVerbosLV()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ruta);
            XmlNodeList verbos = doc.SelectNodes("verbs/verb");
            verbsLength = verbos.Count;
            for (int i = 0; i < verbos.Count; i++)
            {
                XmlNode verb = verbos.Item(i);
                verbsLV.Items.Add(verb.SelectSingleNode("infinitive").InnerText);
                verbsLV.Items[i].SubItems.Add(verb.SelectSingleNode("past").InnerText);
                verbsLV.Items[i].SubItems.Add(verb.SelectSingleNode("participle").InnerText);
                verbsLV.Items[i].SubItems.Add(verb.SelectSingleNode("meaning").InnerText);
            }

        }

        /// <summary>
        /// Writes the four boxes to the file, either as a new verb or over the verb matching the
        /// selected row, depending on editVerb.
        /// </summary>
        private void newVerb()
        {
            if (!editVerb)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(ruta);
                // Children are created with the same names, and in the same order, that the
                // readers in this class select.
                XmlNode verb = doc.CreateElement("verb");
                XmlElement infinitive = doc.CreateElement("infinitive");
                infinitive.InnerText = infinitiveBox.Text;
                verb.AppendChild(infinitive);
                XmlElement past = doc.CreateElement("past");
                past.InnerText = pastBox.Text;
                verb.AppendChild(past);
                XmlElement participle = doc.CreateElement("participle");
                participle.InnerText = participleBox.Text;
                verb.AppendChild(participle);
                XmlElement meaning = doc.CreateElement("meaning");
                meaning.InnerText = meaningBox.Text;
                verb.AppendChild(meaning);
                XmlNode root = doc.DocumentElement;
                // Places the new verb after the root's last child. If the root is empty, LastChild
                // is null and InsertAfter puts the node at the beginning, which is then also the
                // end.
                root.InsertAfter(verb, root.LastChild);
                doc.Save(ruta);
            }
            else
            {
                // The selected row still holds the values from before the edit, because the list
                // is not refreshed until the save, so those old values locate the element to
                // overwrite.
                XmlDocument doc = new XmlDocument();
                doc.Load(ruta);
                XmlNodeList verbos = doc.SelectNodes("verbs/verb");
                ListViewItem selected = new ListViewItem();
                if (verbsLV.SelectedItems.Count != 0)
                {
                    selected = verbsLV.SelectedItems[0];
                    foreach (XmlNode verb in verbos)
                    {
                        // All four fields are compared, as in delete_Click, so a verb that shares
                        // its infinitive with another is told apart.
                        if (verb.SelectSingleNode("infinitive").InnerText == selected.Text && verb.SelectSingleNode("past").InnerText == selected.SubItems[1].Text && verb.SelectSingleNode("participle").InnerText == selected.SubItems[2].Text && verb.SelectSingleNode("meaning").InnerText == selected.SubItems[3].Text)
                        {
                            verb.SelectSingleNode("infinitive").InnerText = infinitiveBox.Text;
                            verb.SelectSingleNode("past").InnerText = pastBox.Text;
                            verb.SelectSingleNode("participle").InnerText = participleBox.Text;
                            verb.SelectSingleNode("meaning").InnerText = meaningBox.Text;
                            doc.Save(ruta);
                            verbsLV.Items.Clear();
                            cargarVerbosLV();
                            break;
                        }
                    }
                }
                // Cleared whether or not a match was found, so the next Add appends again.
                editVerb = false;
            }
        }
        /// <summary>
        /// The order matters: newVerb saves the file first, then the main window and this list both
        /// reload from disk and see the change. After that the boxes go back to their hints.
        /// </summary>
        private void add_Click(object sender, EventArgs e)
        {
            newVerb();
            verbsLength++;
            Form1 f1 = (Form1)System.Windows.Forms.Application.OpenForms["Form1"];
            f1.CargarVerbos();
            verbsLV.Items.Clear();
            cargarVerbosLV();
            meaningBox.Text = "Meaning";
            meaningBox.ForeColor = Color.Gray;
            participleBox.Text = "Past Participle";
            participleBox.ForeColor = Color.Gray;
            pastBox.Text = "Past Simple";
            pastBox.ForeColor = Color.Gray;
            infinitiveBox.Text = "Infinitive";
            infinitiveBox.ForeColor = Color.Gray;
            // Focusing the first box fires its GotFocus handler, which clears the "Infinitive"
            // hint just set, so typing starts in an empty black box.
            infinitiveBox.Focus();
        }

        /// <summary>
        /// Puts the hint back only when the box is left empty. Any typed text stays as it is, in
        /// black.
        /// </summary>
        private void meaningBox_LostFocus(object sender, EventArgs e)
        {
            if (meaningBox.Text == "")
            {
                meaningBox.Text = "Meaning";
                meaningBox.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// Clears the box only while it shows exactly the hint text, so real values, including ones
        /// copied in by Edit, are left for editing.
        /// </summary>
        private void meaningBox_GotFocus(object sender, EventArgs e)
        {
            if (meaningBox.Text == "Meaning")
            {
                meaningBox.Text = "";
                meaningBox.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Same hint pattern as meaningBox, with "Past Participle" as the hint.
        /// </summary>
        private void participleBox_LostFocus(object sender, EventArgs e)
        {
            if (participleBox.Text == "")
            {
                participleBox.Text = "Past Participle";
                participleBox.ForeColor = Color.Gray;
            }
        }

        private void participleBox_GotFocus(object sender, EventArgs e)
        {
            if (participleBox.Text == "Past Participle")
            {
                participleBox.Text = "";
                participleBox.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Same hint pattern, with "Past Simple" as the hint.
        /// </summary>
        private void pastBox_LostFocus(object sender, EventArgs e)
        {
            if (pastBox.Text == "")
            {
                pastBox.Text = "Past Simple";
                pastBox.ForeColor = Color.Gray;
            }
        }

        private void pastBox_GotFocus(object sender, EventArgs e)
        {
            if (pastBox.Text == "Past Simple")
            {
                pastBox.Text = "";
                pastBox.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Same hint pattern, with "Infinitive" as the hint.
        /// </summary>
        private void infinitiveBox_LostFocus(object sender, EventArgs e)
        {
            if (infinitiveBox.Text == "")
            {
                infinitiveBox.Text = "Infinitive";
                infinitiveBox.ForeColor = Color.Gray;
            }
        }

        private void infinitiveBox_GotFocus(object sender, EventArgs e)
        {
            if (infinitiveBox.Text == "Infinitive")
            {
                infinitiveBox.Text = "";
                infinitiveBox.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Enter moves the focus forward through infinitive, past, participle and meaning.
        /// SuppressKeyPress keeps the key from also reaching the box as a key press.
        /// </summary>
        private void infinitiveBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyData == Keys.Return)
            {
                pastBox.Focus();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void pastBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyData == Keys.Return)
            {
                participleBox.Focus();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void participleBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyData == Keys.Return)
            {
                meaningBox.Focus();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// On the last box, Enter runs add_Click through PerformClick, just as clicking Add would.
        /// </summary>
        private void meaningBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyData == Keys.Return)
            {
                add.PerformClick();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
    }
}
