/*
 * Runs a Windows Forms quiz on irregular verbs, built on a table whose rows hold infinitive, past
 * simple, past participle and meaning. The constructor shows a small window that asks how many
 * verbs to test. Pressing Start widens the window and lays out four input boxes, a list and a
 * finish button, then crearExamen draws that many distinct rows at random. Each drawn row shows
 * one randomly chosen column as a prompt. The user fills rows through the boxes, selecting a row
 * copies it into the boxes and Enter in the meaning box writes the boxes back. endTest_Click
 * grades every row against the answer key kept in userVerbs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Verbs_Checker
{
    /// <summary>
    /// One instance runs one test; the start button is hidden after its first click, so layout and
    /// event wiring in startTest_Click happen once per form.
    /// </summary>
    public class examen : Form
    {
        public string ruta;
        /// <summary>
        /// Number of rows of verbs that hold data; only indices below this are ever drawn, and it
        /// also caps the spinner.
        /// </summary>
        public int verbsLength;
        /// <summary>
        /// Number of verbs in this test, read from the spinner when the test starts; list item i
        /// for i below this count matches row i of userVerbs.
        /// </summary>
        public int numeroVerbosExamen;
        public TextBox infinitiveBox = new TextBox();
        public TextBox pastBox = new TextBox();
        public TextBox participleBox = new TextBox();
        public TextBox meaningBox = new TextBox();
        public ListView verbsLV = new ListView();
        public Button startTest = new Button();
        public Button endTest = new Button();
        public NumericUpDown numeroVerbosTest = new NumericUpDown();
        public Label label1 = new Label();
        /// <summary>
        /// The constructor replaces this reference with the caller's table, so this initial array
        /// is only a placeholder until then.
        /// </summary>
        public string[,] verbs = new string[300, 4];
        /// <summary>
        /// Answer key for the drawn verbs: row i holds the four correct columns for list item i. It
        /// has 300 rows, so a test can use at most that many verbs.
        /// </summary>
        public string[,] userVerbs = new string[300, 4];
        /// <summary>
        /// Pool of verb indices not yet drawn; crearExamen fills it and removes each index it
        /// draws, so no verb repeats within a test.
        /// </summary>
        public List<int> allTestVerbs = new List<int>();
        /// <summary>
        /// Picks which row is drawn; the column shown as a prompt comes from a separate Random
        /// created inside crearExamen.
        /// </summary>
        public Random randomNumber = new Random();
        public Label label2 = new Label();
        public ProgressBar progressBar = new ProgressBar();
        /// <summary>
        /// Borrows the resources of the Form1 type so this window can use the same icon stored
        /// under "$this.Icon".
        /// </summary>
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
        /// <summary>
        /// Takes the path, the verb table and its row count. Every control is created and added
        /// here, but all except the spinner, start button and question label stay hidden until the
        /// test starts.
        /// </summary>
        public examen(string path, string[,] verbos, int numeroVerbos)
        {
            this.Icon = (System.Drawing.Icon)this.resources.GetObject("$this.Icon");
            this.Text = "Irregular Verbs Test";
            this.Size = new Size(202, 175);
            this.MinimumSize = new Size(202, 175);
            this.MaximizeBox = false;
            this.MinimizeBox = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ruta = path;
            this.verbsLength = numeroVerbos;
            this.verbs = verbos;

            //Botón numeroVerbosTest
            this.numeroVerbosTest.Location = new Point(56, 56);
            this.numeroVerbosTest.Size = new System.Drawing.Size(64, 20);
            // The spinner's range, 1 to numeroVerbos, keeps the requested test size within the
            // rows that can be drawn without repeats.
            this.numeroVerbosTest.Maximum = numeroVerbos;
            this.numeroVerbosTest.Minimum = 1;
            // Enter in the spinner starts the test just as clicking the button does.
            this.numeroVerbosTest.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numeroVerbosTest_KeyDown);

            //Botón startTest
            this.startTest.Location = new Point(40, 88);
            this.startTest.Size = new System.Drawing.Size(96, 32);
            this.startTest.Text = "Start test";
            this.startTest.Click += new EventHandler(this.startTest_Click);

            //Label1
            this.label1.Text = "How many verbs do you want the test has?";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.Location = new Point(32, 16);
            this.label1.Size = new Size(124, 26);
            this.label1.Anchor = AnchorStyles.Top;

            //Textbox infinitiveBox
            this.infinitiveBox.Visible = false;

            //Textbox pastBox
            this.pastBox.Visible = false;

            //Textbox participleBox
            this.participleBox.Visible = false;

            //Textbox meaningBox
            this.meaningBox.Visible = false;

            //ListView verbsLV
            this.verbsLV.Visible = false;

            //Botón endTest
            this.endTest.Visible = false;

            // Closing this window brings the main menu back.
            this.FormClosed += new FormClosedEventHandler(this.examen_FormClosed);

            //Cargamos todo
            this.Controls.Add(this.numeroVerbosTest);
            this.Controls.Add(this.startTest);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.infinitiveBox);
            this.Controls.Add(this.pastBox);
            this.Controls.Add(this.participleBox);
            this.Controls.Add(this.meaningBox);
            this.Controls.Add(this.verbsLV);
            this.Controls.Add(this.endTest);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar);

        }

        /// <summary>
        /// PerformClick runs startTest_Click through the button's normal Click event.
        /// </summary>
        private void numeroVerbosTest_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                startTest.PerformClick();
            }
        }

        //Botón para empezar el examen
        private void startTest_Click(object sender, EventArgs e)
        {
            // Resizes the window from the small setup layout to the full test layout and makes it
            // resizable.
            this.Size = new Size(683, 417);
            this.MinimumSize = new Size(683, 417);
            this.MaximizeBox = true;
            this.FormBorderStyle = FormBorderStyle.Sizable;

            // The count is read before the spinner is hidden; crearExamen and the grading rely on
            // it.
            numeroVerbosExamen = (int)this.numeroVerbosTest.Value;

            this.numeroVerbosTest.Visible = false;
            this.startTest.Visible = false;

            this.label1.Text = "The test has started";
            this.label1.Anchor = AnchorStyles.None;

            //Añadimos las etiquetas y elemendos necesarios para empezar el examen

            this.label1.Location = new Point(272, 12);
            this.label1.Size = new Size(129, 13);
            this.label1.Anchor = AnchorStyles.Top;

            // Each box gets focus handlers for its grey placeholder and a key handler for moving
            // between boxes and rows; the boxes start empty and black text is set when a row is
            // selected.
            infinitiveBox.Visible = true;
            infinitiveBox.Location = new Point(16, 40);
            infinitiveBox.Size = new Size(156, 20);
            infinitiveBox.Text = "";
            infinitiveBox.ForeColor = Color.Gray;
            infinitiveBox.GotFocus += new EventHandler(infinitiveBox_GotFocus);
            infinitiveBox.LostFocus += new EventHandler(infinitiveBox_LostFocus);
            infinitiveBox.KeyDown += new KeyEventHandler(infinitiveBox_KeyDown);
            infinitiveBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom));

            pastBox.Visible = true;
            pastBox.Location = new Point(176, 40);
            pastBox.Size = new Size(156, 20);
            pastBox.Text = "";
            pastBox.ForeColor = Color.Gray;
            pastBox.GotFocus += new EventHandler(pastBox_GotFocus);
            pastBox.LostFocus += new EventHandler(pastBox_LostFocus);
            pastBox.KeyDown += new KeyEventHandler(pastBox_KeyDown);
            pastBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom));

            participleBox.Visible = true;
            participleBox.Location = new Point(336, 40);
            participleBox.Size = new Size(156, 20);
            participleBox.Text = "";
            participleBox.ForeColor = Color.Gray;
            participleBox.GotFocus += new EventHandler(participleBox_GotFocus);
            participleBox.LostFocus += new EventHandler(participleBox_LostFocus);
            participleBox.KeyDown += new KeyEventHandler(participleBox_KeyDown);
            participleBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom));

            meaningBox.Visible = true;
            meaningBox.Location = new Point(496, 40);
            meaningBox.Size = new Size(156, 20);
            meaningBox.Text = "";
            meaningBox.ForeColor = Color.Gray;
            meaningBox.GotFocus += new EventHandler(meaningBox_GotFocus);
            meaningBox.LostFocus += new EventHandler(meaningBox_LostFocus);
            meaningBox.KeyDown += new KeyEventHandler(meaningBox_KeyDown);
            meaningBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom));

            // The list shows one row per test verb in four columns that follow the same order as
            // the columns of verbs and userVerbs.
            verbsLV.Visible = true;
            verbsLV.Location = new Point(8, 72);
            verbsLV.Size = new Size(648, 264);
            verbsLV.View = View.Details;
            verbsLV.Columns.Add("Infinitive", 156, HorizontalAlignment.Left);
            verbsLV.Columns.Add("Past Simple", 156, HorizontalAlignment.Left);
            verbsLV.Columns.Add("Past Participle", 156, HorizontalAlignment.Left);
            verbsLV.Columns.Add("Meaning", 156, HorizontalAlignment.Left);
            verbsLV.GridLines = true;
            verbsLV.AllowColumnReorder = true;
            verbsLV.FullRowSelect = true;
            verbsLV.Scrollable = true;
            verbsLV.HideSelection = false;
            verbsLV.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            // With MultiSelect off, selecting another item clears the old selection, which the Up,
            // Down and Enter handlers use to move one row at a time.
            verbsLV.MultiSelect = false;
            verbsLV.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            // Changing the selection copies the selected row into the four boxes.
            verbsLV.SelectedIndexChanged += new EventHandler(verbsLV_SelectedIndexChanged);

            endTest.Visible = true;
            endTest.Text = "Finish test";
            endTest.Location = new Point(248, 340);
            endTest.Size = new Size(184, 32);
            endTest.Click += new EventHandler(endTest_Click);
            endTest.Anchor = (AnchorStyles.Bottom);

            // label2 and the progress bar stay hidden until grading, which shows the bar first and
            // then the score.
            label2.Location = new Point(290, 32);
            label2.Anchor = AnchorStyles.Top;
            label2.Visible = false;

            progressBar.Location = new Point(232, 32);
            progressBar.Anchor = AnchorStyles.Top;
            progressBar.Visible = false;

            this.CenterToScreen();

            // Runs only after numeroVerbosExamen has been read and the list columns exist, because
            // it fills the list by index.
            crearExamen();
        }

        //Función que crea el examen con los parámetros que el usuario pidió
        private void crearExamen()
        {
            // Draws numeroVerbosExamen distinct verbs, copies each into userVerbs and adds a list
            // row that shows only one of its four columns. The steps run in order, first the pool,
            // then the draws, then selecting the first row.
            int i = 0;

            //Guardamos en una lista los números de los verbos y creamos la lista que ocupará el usuario guardando valres de la lista creada
            for (; i < verbsLength; i++)
            {
                // Fills the pool with 0 to verbsLength - 1, for example [0, 1, 2, 3, 4] when
                // verbsLength is 5.
                allTestVerbs.Add(i);
            }

            // Separate generator used only to choose which column of each row is shown as the
            // prompt.
            Random rnd = new Random();
            int randomElemento;

            for (i = 0; i < numeroVerbosExamen; i++)
            {
                //Guardamos los valores del verbo del examen
                randomElemento = randomNumber.Next(0, allTestVerbs.Count);
                // Sampling without replacement: with pool [0, 1, 2, 3, 4] and a draw of 2, verb 2
                // is copied and the pool becomes [0, 1, 3, 4]. A second draw of 2 then picks verb
                // 3. Remove deletes by value, and the pool values are unique.
                userVerbs[i, 0] = verbs[allTestVerbs[randomElemento], 0];
                userVerbs[i, 1] = verbs[allTestVerbs[randomElemento], 1];
                userVerbs[i, 2] = verbs[allTestVerbs[randomElemento], 2];
                userVerbs[i, 3] = verbs[allTestVerbs[randomElemento], 3];

                //Hacemos que la lista no pueda repetir números
                allTestVerbs.Remove(allTestVerbs[randomElemento]);

                // Next(0, 4) returns 0 to 3, so one of the four columns is shown, each with equal
                // chance.
                int random = rnd.Next(0, 4);

                //Añadimos los elementos al verbsLV que querremos que sea visible
                switch (random)
                {
                    // Items[i] is the item just added, because the list starts empty and one item
                    // is added per pass. The shown column holds the correct value and the other
                    // three stay empty for the user to fill.
                    case 0:
                        verbsLV.Items.Add(userVerbs[i, 0]);
                        verbsLV.Items[i].SubItems.Add("");
                        verbsLV.Items[i].SubItems.Add("");
                        verbsLV.Items[i].SubItems.Add("");
                        break;
                    case 1:
                        verbsLV.Items.Add("");
                        verbsLV.Items[i].SubItems.Add(userVerbs[i, 1]);
                        verbsLV.Items[i].SubItems.Add("");
                        verbsLV.Items[i].SubItems.Add("");
                        break;
                    case 2:
                        verbsLV.Items.Add("");
                        verbsLV.Items[i].SubItems.Add("");
                        verbsLV.Items[i].SubItems.Add(userVerbs[i, 2]);
                        verbsLV.Items[i].SubItems.Add("");
                        break;
                    case 3:
                        verbsLV.Items.Add("");
                        verbsLV.Items[i].SubItems.Add("");
                        verbsLV.Items[i].SubItems.Add("");
                        verbsLV.Items[i].SubItems.Add(userVerbs[i, 3]);
                        break;
                    default:
                        break;
                }
            }

            //Seleccionamos el primer elemento del ListView para estar preparados
            verbsLV.Items[0].Selected = true;

            // Selecting item 0 first fires SelectedIndexChanged, which fills the boxes with the
            // first row's prompt before typing starts.
            infinitiveBox.Focus();
        }

        //Función que se activará al pulsar el botón "Finish Test"
        private void endTest_Click(object sender, EventArgs e)
        {

            // Grades the test. It hides the input boxes and steps a progress bar once per row. It
            // counts a row as correct only when all four columns match the answer key, then shows
            // the score, green when above half.
            infinitiveBox.Visible = false;
            pastBox.Visible = false;
            participleBox.Visible = false;
            meaningBox.Visible = false;

            label1.Text = "Correcting test";

            endTest.Visible = false;

            // One step per row: with 10 verbs the bar runs from 0 to 9, and each PerformStep in
            // the loop advances it by one.
            progressBar.Maximum = numeroVerbosExamen - 1;
            progressBar.Minimum = 0;
            progressBar.Step = 1;
            progressBar.Size = new Size(200, 25);
            progressBar.Visible = true;


            label2.Visible = false;
            label2.TextAlign = ContentAlignment.MiddleCenter;
            label2.Font = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);

            string[] splittedInfinitive;
            string[] splittedPast;
            string[] splittedParticiple;
            string[] splittedMeaning;

            // Rows are read from the list itself, so any answer written back by meaningBox_KeyDown
            // is what gets graded, including the untouched prompt column, which already holds the
            // correct value.
            int score = 0;
            for (int i = 0; i < verbsLV.Items.Count; i++)
            {
                // Selecting each row in turn fires SelectedIndexChanged, so the boxes follow the
                // row being graded.
                verbsLV.Items[i].Selected = true;

                // Points for this row, one per matching column, from 0 to 4.
                int puntos = 0;

                //Verbos infinitivos
                if (userVerbs[i, 0].Contains("/"))
                {
                    // For a key with alternatives such as "a/b", a single non-empty answer without
                    // a slash counts when it equals either part, ignoring case and outer spaces.
                    // Only the first two parts are compared.
                    if (!verbsLV.Items[i].Text.Contains("/") && verbsLV.Items[i].Text.Trim() != "")
                    {
                        splittedInfinitive = userVerbs[i, 0].Split('/');

                        if (verbsLV.Items[i].Text.ToLower().Trim() == splittedInfinitive[0].ToLower().Trim() ||
                            verbsLV.Items[i].Text.ToLower().Trim() == splittedInfinitive[1].ToLower().Trim())
                        {
                            puntos++;
                        }
                    }
                    else
                    {
                        // Otherwise the answer, lowercased with all spaces removed, must equal
                        // both parts joined by a slash in either order: for key "a/b", answers "b
                        // / a" and "A/B" both score. An empty answer reaches this branch and does
                        // not score.
                        splittedInfinitive = userVerbs[i, 0].Split('/');

                        if (verbsLV.Items[i].Text.ToLower().Replace(" ", "") == splittedInfinitive[0].ToLower().Trim() + '/' + splittedInfinitive[1].ToLower().Trim() ||
                            verbsLV.Items[i].Text.ToLower().Replace(" ", "") == splittedInfinitive[1].ToLower().Trim() + '/' + splittedInfinitive[0].ToLower().Trim())
                        {
                            puntos++;
                        }
                    }
                }
                else
                {
                    // Plain keys need an exact match after lowercasing and trimming, so an empty
                    // answer scores only if the key itself is empty.
                    if (verbsLV.Items[i].Text.ToLower().Trim() == userVerbs[i, 0].ToLower().Trim())
                    {
                        puntos++;
                    }
                }

                //Verbos pasado
                if (userVerbs[i, 1].Contains("/"))
                {
                    // The past simple and past participle columns are graded by the same rules as
                    // the infinitive.
                    if (!verbsLV.Items[i].SubItems[1].Text.Contains("/") && verbsLV.Items[i].SubItems[1].Text.Trim() != "")
                    {
                        splittedPast = userVerbs[i, 1].Split('/');

                        if (verbsLV.Items[i].SubItems[1].Text.ToLower().Trim() == splittedPast[0].ToLower().Trim() ||
                            verbsLV.Items[i].SubItems[1].Text.ToLower().Trim() == splittedPast[1].ToLower().Trim())
                        {
                            puntos++;
                        }
                    }
                    else
                    {
                        splittedPast = userVerbs[i, 1].Split('/');

                        if (verbsLV.Items[i].SubItems[1].Text.ToLower().Replace(" ", "") == splittedPast[0].ToLower().Trim() + '/' + splittedPast[1].ToLower().Trim() ||
                            verbsLV.Items[i].SubItems[1].Text.ToLower().Replace(" ", "") == splittedPast[1].ToLower().Trim() + '/' + splittedPast[0].ToLower().Trim())
                        {
                            puntos++;
                        }
                    }
                }
                else
                {
                    if (verbsLV.Items[i].SubItems[1].Text.ToLower().Trim() == userVerbs[i, 1].ToLower().Trim())
                    {
                        puntos++;
                    }
                }

                //Verbos pasado participio
                if (userVerbs[i, 2].Contains("/"))
                {
                    if (!verbsLV.Items[i].SubItems[2].Text.Contains("/") && verbsLV.Items[i].SubItems[2].Text.Trim() != "")
                    {
                        splittedParticiple = userVerbs[i, 2].Split('/');

                        if (verbsLV.Items[i].SubItems[2].Text.ToLower().Trim() == splittedParticiple[0].ToLower().Trim() ||
                            verbsLV.Items[i].SubItems[2].Text.ToLower().Trim() == splittedParticiple[1].ToLower().Trim())
                        {
                            puntos++;
                        }
                    }
                    else
                    {
                        splittedParticiple = userVerbs[i, 2].Split('/');

                        if (verbsLV.Items[i].SubItems[2].Text.ToLower().Replace(" ", "") == splittedParticiple[0].ToLower().Trim() + '/' + splittedParticiple[1].ToLower().Trim() ||
                            verbsLV.Items[i].SubItems[2].Text.ToLower().Replace(" ", "") == splittedParticiple[1].ToLower().Trim() + '/' + splittedParticiple[0].ToLower().Trim())
                        {
                            puntos++;
                        }
                    }

                }
                else
                {
                    if (verbsLV.Items[i].SubItems[2].Text.ToLower().Trim() == userVerbs[i, 2].ToLower().Trim())
                    {
                        puntos++;
                    }
                }

                //Significado
                if (userVerbs[i, 3].Contains(", "))
                {
                    // The meaning column detects alternatives by ", " and splits on ','. A single
                    // answer without ", " counts when it equals either trimmed part: for key "a,
                    // b", answer " B " scores.
                    if (!verbsLV.Items[i].SubItems[3].Text.ToLower().Contains(", ") && verbsLV.Items[i].SubItems[3].Text.Trim() != "")
                    {
                        splittedMeaning = userVerbs[i, 3].Split(',');

                        if (verbsLV.Items[i].SubItems[3].Text.ToLower().Trim() == splittedMeaning[0].ToLower().Trim() ||
                            verbsLV.Items[i].SubItems[3].Text.ToLower().Trim() == splittedMeaning[1].ToLower().Trim())
                        {
                            puntos++;
                        }
                    }
                    else
                    {
                        splittedMeaning = userVerbs[i, 3].Split(',');

                        // Both alternatives match in either order. Spaces are removed on both
                        // sides, so alternatives of several words match too.
                        if (verbsLV.Items[i].SubItems[3].Text.ToLower().Replace(" ", "") == splittedMeaning[0].ToLower().Replace(" ", "") + ',' + splittedMeaning[1].ToLower().Replace(" ", "") ||
                            verbsLV.Items[i].SubItems[3].Text.ToLower().Replace(" ", "") == splittedMeaning[1].ToLower().Replace(" ", "") + ',' + splittedMeaning[0].ToLower().Replace(" ", ""))
                        {
                            puntos++;
                        }
                    }
                }
                else
                {
                    // A meaning key without ", " needs an exact match after lowercasing and
                    // trimming.
                    if (verbsLV.Items[i].SubItems[3].Text.ToLower().Trim() == userVerbs[i, 3].ToLower().Trim())
                    {
                        puntos++;
                    }
                }

                // Only a row with all four columns right adds to the score; three right columns
                // give nothing.
                if (puntos == 4)
                {
                    score++;
                }

                progressBar.PerformStep();
            }

            label1.Text = "Your score is:";
            progressBar.Visible = false;
            label2.Visible = true;
            label2.Text = score + " / " + numeroVerbosExamen;
            // Integer division sets the pass mark: with 10 verbs the score must reach 6 for green
            // and 5 shows red; with 7 verbs, 7 / 2 is 3, so 4 is the lowest green score.
            if (score > (numeroVerbosExamen / 2))
            {
                label2.ForeColor = Color.Green;
            }
            else
            {
                label2.ForeColor = Color.Red;
            }
        }

        //Función que compara la respuesta del usuario con el verbo correcto (para los verbos que no llevan "/"): devuelve 0 si acertó y 1 si no
        private int sinSplit(int i, int subItem)
        {
            // Compares the list cell with the key in the same column, ignoring case but not
            // spaces, and returns 0 on a match and 1 otherwise.
            if (verbsLV.Items[i].SubItems[subItem].Text.ToLower() == userVerbs[i, subItem].ToLower())
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        //Función para poner el verboLV.SelectedIndex en los cuadros
        private void verbsLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing a selection also raises this event, with nothing selected, and the guard
            // then leaves the boxes as they are.
            if (verbsLV.SelectedItems.Count > 0)
            {
                infinitiveBox.ForeColor = Color.Black;
                pastBox.ForeColor = Color.Black;
                participleBox.ForeColor = Color.Black;
                meaningBox.ForeColor = Color.Black;

                // Black text marks the boxes as holding real row values rather than the grey
                // placeholder.
                ListViewItem selected = verbsLV.SelectedItems[0];

                infinitiveBox.Text = selected.Text;
                pastBox.Text = selected.SubItems[1].Text;
                participleBox.Text = selected.SubItems[2].Text;
                meaningBox.Text = selected.SubItems[3].Text;
            }
        }

        //Si es cierra el examen, vuelve al menú principal
        private void examen_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Finds the main form by name among the open forms, so that form must still be open,
            // even if hidden, when this window closes.
            Form1 form = (Form1)Application.OpenForms["Form1"];
            form.Show();
        }

        //Cambia el color de la escritura en los cuadros
        private void meaningBox_LostFocus(object sender, EventArgs e)
        {
            // An empty box gets its grey placeholder back when it loses focus. The Enter handler
            // in this box treats that placeholder text as no answer.
            if (meaningBox.Text == "")
            {
                meaningBox.Text = "Meaning";
                meaningBox.ForeColor = Color.Gray;
            }
        }

        //Cambia el color de la escritura en los cuadros
        private void meaningBox_GotFocus(object sender, EventArgs e)
        {
            // Clears the placeholder on entry so the user types into an empty box; real text is
            // left alone.
            if (meaningBox.Text == "Meaning")
            {
                meaningBox.Text = "";
                meaningBox.ForeColor = Color.Black;
            }
        }

        //Cambia el color de la escritura en los cuadros
        private void participleBox_LostFocus(object sender, EventArgs e)
        {
            if (participleBox.Text == "")
            {
                participleBox.Text = "Past Participle";
                participleBox.ForeColor = Color.Gray;
            }
        }

        //Cambia el color de la escritura en los cuadros
        private void participleBox_GotFocus(object sender, EventArgs e)
        {
            if (participleBox.Text == "Past Participle")
            {
                participleBox.Text = "";
                participleBox.ForeColor = Color.Black;
            }
        }

        //Cambia el color de la escritura en los cuadros
        private void pastBox_LostFocus(object sender, EventArgs e)
        {
            if (pastBox.Text == "")
            {
                pastBox.Text = "Past Simple";
                pastBox.ForeColor = Color.Gray;
            }
        }

        //Cambia el color de la escritura en los cuadros
        private void pastBox_GotFocus(object sender, EventArgs e)
        {
            if (pastBox.Text == "Past Simple")
            {
                pastBox.Text = "";
                pastBox.ForeColor = Color.Black;
            }
        }

        //Cambia el color de la escritura en los cuadros
        private void infinitiveBox_LostFocus(object sender, EventArgs e)
        {
            if (infinitiveBox.Text == "")
            {
                infinitiveBox.Text = "Infinitive";
                infinitiveBox.ForeColor = Color.Gray;
            }
        }

        //Cambia el color de la escritura en los cuadros
        private void infinitiveBox_GotFocus(object sender, EventArgs e)
        {
            if (infinitiveBox.Text == "Infinitive")
            {
                infinitiveBox.Text = "";
                infinitiveBox.ForeColor = Color.Black;
            }
        }

        //Cuando se pulse el enter en el cuadro Infinitivo, pone el foco en el cuadro Pasado
        private void infinitiveBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys move between the four boxes in the order infinitive, past, participle,
            // meaning, and Left from the first box wraps to the last. Enter moves forward only. Up
            // and Down move the list selection, which refills the boxes through
            // SelectedIndexChanged.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    pastBox.Focus();
                    e.Handled = true;
                    // Marks Enter as handled and suppresses its key press, so the text box does
                    // not process the key.
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Right:
                    pastBox.Focus();
                    break;
                case Keys.Left:
                    meaningBox.Focus();
                    break;
                case Keys.Up:
                    // Selecting the previous item replaces the selection because MultiSelect is
                    // off; on the first row nothing changes.
                    foreach (int index in verbsLV.SelectedIndices)
                    {
                        if (index > 0)
                        {
                            verbsLV.Items[index - 1].Selected = true;
                        }
                    }
                    break;
                case Keys.Down:

                    // On the last row Down leaves the selection where it is.
                    foreach (int index in verbsLV.SelectedIndices)
                    {
                        if (index < verbsLV.Items.Count - 1)
                        {
                            verbsLV.Items[index + 1].Selected = true;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        //Cuando se pulse el enter en el cuadro Pasado, pone el foco en el cuadro Participio
        private void pastBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Same key scheme as the infinitive box, one position further along: Enter and Right
            // go to the participle box, Left goes back to the infinitive box.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    participleBox.Focus();
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Right:
                    participleBox.Focus();
                    break;
                case Keys.Left:
                    infinitiveBox.Focus();
                    break;
                case Keys.Up:
                    foreach (int index in verbsLV.SelectedIndices)
                    {
                        if (index > 0)
                        {
                            verbsLV.Items[index - 1].Selected = true;
                        }
                    }
                    break;
                case Keys.Down:
                    foreach (int index in verbsLV.SelectedIndices)
                    {
                        if (index < verbsLV.Items.Count - 1)
                        {
                            verbsLV.Items[index + 1].Selected = true;
                        }
                    }
                    break;
                default:
                    break;
            }

        }

        //Cuando se pulse el enter en el cuadro Participio, pone el foco en el cuadro Significado
        private void participleBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Same key scheme again: Enter and Right go to the meaning box, Left goes to the past
            // simple box.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    meaningBox.Focus();
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Right:
                    meaningBox.Focus();
                    break;
                case Keys.Left:
                    pastBox.Focus();
                    break;
                case Keys.Up:
                    foreach (int index in verbsLV.SelectedIndices)
                    {
                        if (index > 0)
                        {
                            verbsLV.Items[index - 1].Selected = true;
                        }
                    }
                    break;
                case Keys.Down:
                    foreach (int index in verbsLV.SelectedIndices)
                    {
                        if (index < verbsLV.Items.Count - 1)
                        {
                            verbsLV.Items[index + 1].Selected = true;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        //Cuando se pulse el enter en el cuadro Significado, mete las palabras en el verbsLV y solecciona el verbo siguiente. 
        //También pone el foco en el cuadro Infinitivo por si el usuario quiere escribir directamente.
        private void meaningBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // Enter writes the four boxes into the selected row and then moves to the next
                    // row. Right wraps to the infinitive box, and the arrow keys otherwise behave
                    // as in the other boxes.
                    foreach (int index in verbsLV.SelectedIndices)
                    {
                        // A box still showing its placeholder is skipped, so the placeholder word
                        // is never stored as an answer and that cell keeps its earlier value.
                        if (infinitiveBox.Text != "Infinitive")
                        {
                            verbsLV.Items[index].Text = infinitiveBox.Text;
                        }
                        if (pastBox.Text != "Past Simple")
                        {
                            verbsLV.Items[index].SubItems[1].Text = pastBox.Text;
                        }
                        if (participleBox.Text != "Past Participle")
                        {
                            verbsLV.Items[index].SubItems[2].Text = participleBox.Text;
                        }
                        if (meaningBox.Text != "Meaning")
                        {
                            verbsLV.Items[index].SubItems[3].Text = meaningBox.Text;
                        }
                        //Si el index no es el último, seleciona el siguiente
                        if (index < verbsLV.Items.Count - 1)
                        {
                            // Selecting the next row refills the boxes with its contents, and
                            // focus returns to the first box. On the last row the selection and
                            // focus stay put, so the user goes on to Finish test.
                            verbsLV.Items[index + 1].Selected = true;
                            infinitiveBox.Focus();
                        }
                        // Set inside the loop, so Enter is only consumed when a row is selected.
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                    }
                    break;
                case Keys.Right:
                    infinitiveBox.Focus();
                    break;
                case Keys.Left:
                    participleBox.Focus();
                    break;
                case Keys.Up:
                    foreach (int index in verbsLV.SelectedIndices)
                    {
                        if (index > 0)
                        {
                            verbsLV.Items[index - 1].Selected = true;
                        }
                    }
                    break;
                case Keys.Down:
                    foreach (int index in verbsLV.SelectedIndices)
                    {
                        if (index < verbsLV.Items.Count - 1)
                        {
                            verbsLV.Items[index + 1].Selected = true;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
