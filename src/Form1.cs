/*
 * A Windows Forms phone book that shows the SQL Server table Phone in a grid and inserts, updates
 * and deletes rows from a set of text boxes. Each database method opens its own connection from
 * conString and closes it in finally. After every write, Reload fetches the whole table again,
 * rebinds the grid and reapplies the name filter from the search box. Clicking a grid row copies
 * its cells into the boxes and switches the buttons from insert mode to edit and delete mode;
 * clear switches them back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Phone_Book
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            // Passing true on load runs clear, which sets the starting field values and button
            // states.
            Load += (s, e) => Reload(true);
            // Each write returns whether any row changed, and Reload turns a false into a failure
            // message while keeping the current field values.
            SaveB.Click += (s, e) => Reload(Insert());
            EditB.Click += (s, e) => Reload(UpdateTb());
            DeleteB.Click += (s, e) => Reload(Delete());
            ClearB.Click += (s, e) => clear();
            SearchTB.TextChanged += (s, e) => Search();
            dgv.CellClick += (s, e) => Pick(e.RowIndex);
        }

        /// <summary>
        /// DataSource must be set before Search, because Search casts it to a DataTable. The new
        /// table carries no RowFilter, so the filter is applied again at the end.
        /// </summary>
        void Reload(bool changed)
        {
            dgv.DataSource = Select();
            if (changed)
                clear();
            else
                MessageBox.Show("The change failed.");
            Search();
        }

        /// <summary>
        /// Single quotes are doubled so typed text stays inside the LIKE literal; for example ab'c
        /// gives Contact_name LIKE '%ab''c%'.
        /// </summary>
        void Search()
        {
            ((DataTable)dgv.DataSource).DefaultView.RowFilter = "Contact_name LIKE '%" + SearchTB.Text.Replace("'", "''") + "%'";
        }

        /// <summary>
        /// RowIndex is -1 for a header click, so those clicks are ignored.
        /// </summary>
        void Pick(int row)
        {
            if (row < 0)
                return;
            // Cells are copied by position, so the order of entries in boxes must match the grid's
            // column order.
            for (int i = 0; i < dgv.ColumnCount; i++)
                boxes[i].Text = dgv.Rows[row].Cells[i].Value.ToString();
            SaveB.Enabled = false;
            DeleteB.Enabled = EditB.Enabled = true;
        }

        /// <summary>
        /// Every database method reads this when it opens a connection, and Program may replace it
        /// with the first command-line argument.
        /// </summary>
        public string conString = @"Data Source=db-host.example\SQLINSTANCE;Initial Catalog=Phone;Integrated Security=True";
        public DataTable Select()
        {
            SqlConnection sqlCon = new SqlConnection(conString);
            try
            {
                sqlCon.Open();
                string query = "SELECT * FROM Phone";
                SqlDataAdapter sqlDa = new SqlDataAdapter(query, sqlCon);
                DataTable dtbl = new DataTable();
                sqlDa.Fill(dtbl);

                return dtbl;
            }
            catch (Exception)
            {

                // Rethrowing hands the failure to the caller; Select shows no message box, unlike
                // the write methods.
                throw;
            }
            finally
            {
                sqlCon.Close();
            }
        }
        public bool Insert()
        {
            SqlConnection sqlCon = new SqlConnection(conString);
            try
            {
                if (sqlCon.State == ConnectionState.Closed)
                    sqlCon.Open();
                string query = "INSERT INTO Phone (Number, Contact_name, Gmail, Address, Address2, Address3, Address4)VALUES(@Number, @Contact_name, @Gmail, @Address, @Address2, @Address3, @Address4)";
                SqlCommand sqlCmd = new SqlCommand(query, sqlCon);

                sqlCmd.Parameters.AddWithValue("@Number", NumberTB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Contact_name", Cont_NameTB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Gmail", GmailTB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Address", Adress1TB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Address2", Adress2TB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Address3", Adress3TB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Address4", Adress4TB.Text.Trim());
                // ExecuteNonQuery returns the number of affected rows, so 0 yields false.
                int rows = sqlCmd.ExecuteNonQuery();

                return rows > 0;
            }
            catch (Exception ex)
            {
                // Failures show a message and return false, so Reload also shows its own failure
                // text.
                string message = "Error" + ex.Message;
                MessageBox.Show(message);
                DialogResult = DialogResult.OK;
                return false;
            }
            finally
            {
                sqlCon.Close();
            }
        }

        public bool UpdateTb()
        {
            SqlConnection sqlCon = new SqlConnection(conString);
            try
            {
                if (sqlCon.State == ConnectionState.Closed)
                    sqlCon.Open();
                string query = "UPDATE Phone SET Number=@Number, Contact_name=@Contact_name,Gmail=@Gmail,Address=@Address,Address2=@Address2,Address3=@Address3,Address4=@Address4 WHERE Id=@Id";
                SqlCommand sqlCmd = new SqlCommand(query, sqlCon);

                // The Id comes untrimmed from textBoxId, which Pick fills; EditB is enabled only
                // after a row has been picked.
                sqlCmd.Parameters.AddWithValue("@Id", textBoxId.Text);
                sqlCmd.Parameters.AddWithValue("@Number", NumberTB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Contact_name", Cont_NameTB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Gmail", GmailTB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Address", Adress1TB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Address2", Adress2TB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Address3", Adress3TB.Text.Trim());
                sqlCmd.Parameters.AddWithValue("@Address4", Adress4TB.Text.Trim());
                int rows = sqlCmd.ExecuteNonQuery();

                return rows > 0;
            }
            catch (Exception ex)
            {
                string message = "Error" + ex.Message;
                MessageBox.Show(message);
                DialogResult = DialogResult.OK;
                return false;
            }
            finally
            {
                sqlCon.Close();
            }
        }

        public bool Delete()
        {
            SqlConnection sqlCon = new SqlConnection(conString);
            try
            {
                if (sqlCon.State == ConnectionState.Closed)
                    sqlCon.Open();
                string query = "DELETE FROM Phone WHERE Id=@Id";
                SqlCommand sqlCmd = new SqlCommand(query, sqlCon);
                // The row to delete is the one last loaded into textBoxId by Pick.
                sqlCmd.Parameters.AddWithValue("@Id", textBoxId.Text);
                int rows = sqlCmd.ExecuteNonQuery();

                return rows > 0;
            }
            catch (Exception ex)
            {
                string message = "Error" + ex.Message;
                MessageBox.Show(message);
                DialogResult = DialogResult.OK;
                return false;
            }
            finally
            {
                sqlCon.Close();
            }
        }

        public void clear()
        {
            // Emptying textBoxId means a later update or delete has no picked row to target until
            // Pick runs again.
            textBoxId.Text = Cont_NameTB.Text = GmailTB.Text = Adress1TB.Text = Adress2TB.Text = Adress3TB.Text = Adress4TB.Text = "";
            NumberTB.Text = "+92";

            // Emptying the search box fires TextChanged, which reapplies an empty filter that
            // shows all rows.
            SearchTB.Text = "";
            SaveB.Enabled = true;
            DeleteB.Enabled = EditB.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

    }
}
