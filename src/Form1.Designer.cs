using System.Windows.Forms;

namespace Phone_Book
{
    partial class Form1
    {
        internal TextBox textBoxId, NumberTB, Cont_NameTB, GmailTB, Adress1TB, Adress2TB, Adress3TB, Adress4TB, SearchTB;
        internal Button SaveB, EditB, DeleteB, ClearB;
        internal DataGridView dgv;
        TextBox[] boxes;

        private void InitializeComponent()
        {
            textBoxId = new TextBox();
            NumberTB = new TextBox();
            Cont_NameTB = new TextBox();
            GmailTB = new TextBox();
            Adress1TB = new TextBox();
            Adress2TB = new TextBox();
            Adress3TB = new TextBox();
            Adress4TB = new TextBox();
            SearchTB = new TextBox();
            SaveB = new Button { Text = "Save" };
            EditB = new Button { Text = "Edit" };
            DeleteB = new Button { Text = "Delete" };
            ClearB = new Button { Text = "Clear" };
            dgv = new DataGridView { AllowUserToAddRows = false };

            boxes = new[] { textBoxId, NumberTB, Cont_NameTB, GmailTB, Adress1TB, Adress2TB, Adress3TB, Adress4TB, SearchTB };
            string[] labels = "Id,Number,Name,Gmail,Address 1,Address 2,Address 3,Address 4,Search".Split(',');
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Left = 12, Top = 15 + 30 * i, AutoSize = true });
                boxes[i].SetBounds(85, 12 + 30 * i, 200, 20);
                Controls.Add(boxes[i]);
            }
            Button[] buttons = { SaveB, EditB, DeleteB, ClearB };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetBounds(12 + 70 * i, 285, 65, 25);
                Controls.Add(buttons[i]);
            }
            dgv.SetBounds(300, 12, 560, 298);
            Controls.Add(dgv);
            SetClientSizeCore(872, 322);
            Text = "Phone Book";
        }
    }
}
