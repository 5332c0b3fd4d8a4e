// Stand-in for the DotNetBar control suite (DevComponents.DotNetBar.SuperGrid): a grid whose
// PrimaryGrid holds the data source and the columns, on a DataGridView that shows them.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.SuperGrid
{
    public class SuperGridControl : DataGridView
    {
        private readonly GridPanel primaryGrid;

        public SuperGridControl()
        {
            primaryGrid = new GridPanel(this);
        }

        public GridPanel PrimaryGrid
        {
            get { return primaryGrid; }
        }
    }

    /// <summary>The grid's data source and columns (Width, Visible, HeaderText, Name).</summary>
    public class GridPanel
    {
        private readonly SuperGridControl grid;

        public GridPanel(SuperGridControl grid)
        {
            this.grid = grid;
        }

        public object DataSource
        {
            get { return grid.DataSource; }
            set { grid.DataSource = value; }
        }

        public DataGridViewColumnCollection Columns
        {
            get { return grid.Columns; }
        }
    }
}
