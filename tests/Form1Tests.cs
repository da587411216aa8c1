using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Phone_Book;
using Xunit;

public class Form1Tests
{
    static Form1 Start()
    {
        Form1 f = new Form1 { conString = "Data Source=127.0.0.1;Initial Catalog=Phone" };
        f.Show();
        return f;
    }

    // Saves a contact of that name through Save, in a window opened as the program does.
    static Form1 Open(string name)
    {
        Form1 f = Start();
        f.Cont_NameTB.Text = " " + name + " ";
        f.SaveB.PerformClick();
        return f;
    }

    static DataRow[] Rows(Form1 f, string name)
    {
        return f.Select().Select("Contact_name = '" + name + "'");
    }

    static DataGridViewRow[] Grid(Form1 f)
    {
        return f.dgv.Rows.Cast<DataGridViewRow>().ToArray();
    }

    static void Pick(Form1 f, string name)
    {
        typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f.dgv,
            new object[] { new DataGridViewCellEventArgs(0, Grid(f).First(r => r.Cells[2].Value.Equals(name)).Index) });
    }

    [Fact]
    public void SaveTrimsAndTheTableGivesTheId()
    {
        Form1 f = Open("Ann");
        Assert.NotEqual("", Rows(f, "Ann").Single()["Id"]);
        Assert.Equal("", f.Cont_NameTB.Text);
        f.Close();
    }

    [Fact]
    public void ListOnStartShowsSavedContactsInNewEntryMode()
    {
        Open("Bea").Close();
        Form1 f = Start();
        Assert.Contains(Grid(f), r => r.Cells[2].Value.Equals("Bea"));
        Assert.Equal("+92", f.NumberTB.Text);
        f.Close();
    }

    [Fact]
    public void PickThenEditChangesTheRow()
    {
        Form1 f = Open("Cal");
        Pick(f, "Cal");
        Assert.False(f.SaveB.Enabled);
        f.NumberTB.Text += " 300 ";
        f.EditB.PerformClick();
        Assert.Equal("+92 300", Rows(f, "Cal").Single()["Number"]);
        f.Close();
    }

    [Fact]
    public void PickThenDeleteRemovesTheRow()
    {
        Form1 f = Open("Dan");
        Pick(f, "Dan");
        f.DeleteB.PerformClick();
        Assert.Empty(Rows(f, "Dan"));
        f.Close();
    }

    [Fact]
    public void ClearEndsThePick()
    {
        Form1 f = Open("Eve");
        Pick(f, "Eve");
        f.ClearB.PerformClick();
        Assert.Equal("", f.textBoxId.Text + f.Cont_NameTB.Text);
        Assert.True(f.SaveB.Enabled && !f.DeleteB.Enabled);
        f.Close();
    }

    [Fact]
    public void SearchNarrowsTheListByName()
    {
        Form1 f = Open("Fay O'Neil");
        f.SearchTB.Text = "y O'N";
        Assert.Equal("Fay O'Neil", Grid(f).Single().Cells[2].Value);
        f.Close();
    }

    [Fact]
    public void AnIdThatMatchesNoRowChangesNothingAndAFailureSaysWhy()
    {
        Form1 f = Open("Gus");
        Assert.False(f.UpdateTb());
        Assert.False(f.Delete());
        Assert.Single(Rows(f, "Gus"));
        int shown = 0;
        Timer t = new Timer { Enabled = true };
        t.Tick += (s, e) => { shown++; Application.OpenForms.Cast<Form>().Last().Close(); };
        f.conString = "Data Source=127.0.0.1,1;Connect Timeout=1";
        Assert.False(f.Insert() || f.UpdateTb() || f.Delete());
        t.Stop();
        Assert.Equal(3, shown);
        f.Close();
    }
}
