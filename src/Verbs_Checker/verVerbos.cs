/*
 * Shows, in a resizable window, the verb table passed in by the caller as a string array with four
 * columns plus a row count. The list view keeps rows sorted by infinitive. A search box with a
 * gray hint filters rows by substring. Leaving the box empty brings back the hint and the full
 * list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Deployment.Application;

namespace Verbs_Checker
{
    public class verVerbos : Form
    {
        public string ruta;
        /// <summary>
        /// Rows 0 to verbsLength minus one of the array are shown. The count must not exceed the
        /// array's rows, and searched cells must be non-null because the search calls ToLower on
        /// each one.
        /// </summary>
        public int verbsLength;
        public ListView verbsLV = new ListView();
        /// <summary>
        /// Replaced by the caller's array in the constructor; the field then refers to that same
        /// array object.
        /// </summary>
        public string[,] verbs = new string[300, 4];
        public TextBox searchTB = new TextBox();
        public Button searchB = new Button();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));

        public verVerbos(string path, int numeroVerbos, string[,] verbos)
        {
            Icon = (Icon)resources.GetObject("$this.Icon");
            Text = "Verbs";
            Size = new Size(578, 420);
            MinimizeBox = false;
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            ruta = path;
            verbsLength = numeroVerbos;
            verbs = verbos;

            //SearchTB
            searchTB.Location = new Point(0, 0);
            searchTB.Size = new Size(529, 20);
            searchTB.Text = "Search...";
            searchTB.ForeColor = Color.Gray;
            searchTB.GotFocus += new EventHandler(this.searchTB_GotFocus);
            searchTB.LostFocus += new EventHandler(this.searchTB_LostFocus);
            searchTB.KeyDown += new KeyEventHandler(this.searchTB_KeyDown);
            // Anchoring makes the search box stretch with the window's width while the Go button
            // stays at the right edge and the list fills the remaining space.
            searchTB.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            //Search Button
            searchB.Location = new Point(528, -1);
            searchB.Size = new Size(34, 24);
            searchB.Click += new System.EventHandler(this.searchB_Click);
            searchB.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            searchB.Text = "Go";

            //VerbsLV
            verbsLV.Location = new Point(0, 21);
            verbsLV.Size = new Size(562, 361);
            verbsLV.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            verbsLV.View = View.Details;
            verbsLV.Columns.Add("Infinitive", 135, HorizontalAlignment.Left);
            verbsLV.Columns.Add("Past Simple", 135, HorizontalAlignment.Left);
            verbsLV.Columns.Add("Past Participle", 135, HorizontalAlignment.Left);
            verbsLV.Columns.Add("Meaning", 135, HorizontalAlignment.Left);
            verbsLV.GridLines = true;
            verbsLV.AllowColumnReorder = true;
            verbsLV.FullRowSelect = true;
            verbsLV.Scrollable = true;
            // Ascending sorting orders items by their Text, which is the infinitive, and also
            // keeps rows added later in order, so search results come out sorted too.
            verbsLV.Sorting = SortOrder.Ascending;
            verbsLV.HideSelection = false;
            // Nonclickable headers mean clicking a column does not re-sort the list.
            verbsLV.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            verbsLV.MultiSelect = true;
            cargarVerbosLV();

            Controls.Add(verbsLV);
            Controls.Add(searchTB);
            Controls.Add(searchB);
        }

        /// <summary>
        /// Case-insensitive substring match on any of the four columns. For example, "GO" matches
        /// "go", "gone" and "forgot". Empty text, or the "Search..." hint, leaves the list as it is.
        /// </summary>
        private void searchB_Click(object sender, EventArgs e)
        {
            if (searchTB.Text != "" && searchTB.Text != "Search...")
            {
                // The list is cleared before matching, so a search with no matches leaves it
                // empty.
                verbsLV.Items.Clear();
                for (int i = 0; i < verbsLength; i++)
                {
                    // Both sides are lowered before Contains, which makes the test
                    // case-insensitive without a culture-aware comparison overload.
                    if (verbs[i, 0].ToLower().Contains(searchTB.Text.ToLower()) || verbs[i, 1].ToLower().Contains(searchTB.Text.ToLower()) || verbs[i, 2].ToLower().Contains(searchTB.Text.ToLower()) || verbs[i, 3].ToLower().Contains(searchTB.Text.ToLower()))
                    {
                            ListViewItem item = verbsLV.Items.Add(verbs[i, 0]);
                            item.SubItems.Add(verbs[i, 1]);
                            item.SubItems.Add(verbs[i, 2]);
                            item.SubItems.Add(verbs[i, 3]);
                    }
                }
            }
        }

        /// <summary>
        /// Enter in the search box runs the same search as the Go button.
        /// </summary>
        private void searchTB_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyData == Keys.Return)
            {
                searchB.PerformClick();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Leaving the box empty restores the hint and reloads every row, which is how the full
        /// list comes back after a search.
        /// </summary>
        private void searchTB_LostFocus(object sender, EventArgs e)
        {
            if (searchTB.Text == "")
            {
                searchTB.Text = "Search...";
                searchTB.ForeColor = Color.Gray;
                cargarVerbosLV();
            }
        }

        /// <summary>
        /// Clears only the exact hint text, so an earlier search term stays in the box when it gets
        /// focus again.
        /// </summary>
        private void searchTB_GotFocus(object sender, EventArgs e)
        {
            if (searchTB.Text == "Search...")
            {
                searchTB.Text = "";
                searchTB.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Clears the list before adding rows, so it can be called repeatedly without duplicating
        /// them.
        /// </summary>
        private void cargarVerbosLV()
        {
            verbsLV.Items.Clear();
            for (int i = 0; i < verbsLength; i++)
            {
                ListViewItem item = verbsLV.Items.Add(verbs[i, 0]);
                item.SubItems.Add(verbs[i, 1]);
                item.SubItems.Add(verbs[i, 2]);
                item.SubItems.Add(verbs[i, 3]);
            }
        }
    }
}
