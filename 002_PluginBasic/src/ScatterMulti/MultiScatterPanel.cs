/*
 * Draws a grid of small scatter plots, one for each pair of a row variable and a column variable
 * from a MultiScatterResult. It keeps that grid in step with the plots table of its
 * MultiScatterControlWf. Painting works out which cells are visible and renders each cell's points
 * once into a cached bitmap. It then draws selected points, equation curves, a correlation label
 * and a selection frame over that bitmap. Clicks and arrow keys become plots-table selections,
 * each followed by SelectPlot. Result and MultiScatterControl must be set before any painting or
 * input handling.
 */
using BaseLib;
using BaseLib.Forms.Base;
using BaseLib.Forms.Scroll;
using BaseLib.Graphic;
using BaseLib.Num;
using BaseLib.Symbol;
using BaseLib.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace PluginBasic.ScatterMulti
{
  public class MultiScatterPanel : CompoundScrollableControl
  {
    private const bool hasSeparators = true;
    internal Font font = new Font("Arial Unicode MS", 8f, FontStyle.Regular);
    /// <summary>
    /// A callback that draws curves into one cell. It receives the graphics, the cell width and
    /// height, then model-to-view mappings for x and y, then view-to-model mappings for x and y.
    /// Each mapping's int argument is ignored by the lambdas built in PaintSmallScatterplot.
    /// </summary>
    public Action<IGraphics, int, int, Func<double, int, int>, Func<double, int, int>, Func<int, int, double>, Func<int, int, double>> drawFunctions;
    private readonly Color plotSeparator = Color.FromArgb(247, 247, 247);
    private readonly Color plotBg = Color.White;
    private readonly Color correlationStringColor = Color.Blue;
    private readonly Color selectionPointColor = Color.DarkOrange;
    private readonly Color selectionPlotColor = Color.Red;
    /// <summary>
    /// Keyed by (grid row, grid column). This cache holds each cell's rendered points, and the next
    /// map holds the orange selection overlay for each cell.
    /// </summary>
    private readonly Dictionary<Tuple<int, int>, Bitmap> bitmapCache = new Dictionary<Tuple<int, int>, Bitmap>();
    private readonly Dictionary<Tuple<int, int>, Bitmap> bitmapCacheSelected = new Dictionary<Tuple<int, int>, Bitmap>();
    private MultiScatterResult result;
    private MultiScatterControlWf multiScatterControl;
    /// <summary>
    /// Data-point indices looked up with Array.BinarySearch, so they must be sorted ascending.
    /// </summary>
    private int[] selection;

    internal MultiScatterResult Result
    {
      get
      {
        return this.result;
      }
      set
      {
        this.result = value;
      }
    }

    internal MultiScatterControlWf MultiScatterControl
    {
      get
      {
        return this.multiScatterControl;
      }
      set
      {
        this.multiScatterControl = value;
      }
    }

    public int[] Selection
    {
      get
      {
        return this.selection;
      }
      set
      {
        this.selection = value;
      }
    }

    /// <summary>
    /// Disposes and drops every cached bitmap, so the next paint rebuilds all cells. Call this when
    /// data, axis ranges, symbol properties or plotSize change, because the cached bitmaps are
    /// never checked against them.
    /// </summary>
    internal void InvalidatePlots()
    {
      foreach (Bitmap bitmap in this.bitmapCache.Values.Concat(this.bitmapCacheSelected.Values))
        bitmap.Dispose();
      this.bitmapCache.Clear();
      this.bitmapCacheSelected.Clear();
    }

    /// <summary>
    /// Only the selection overlays are rebuilt; the base bitmaps stay. This fits a change of
    /// Selection alone.
    /// </summary>
    internal void InvalidateSelectionPlots()
    {
      foreach (Bitmap bitmap in this.bitmapCacheSelected.Values)
        bitmap.Dispose();
      this.bitmapCacheSelected.Clear();
    }

    /// <summary>
    /// Falls back to 100 when no result is set; otherwise, for example, 4 columns at plotSize 150
    /// give 600.
    /// </summary>
    public override int TotalWidth
    {
      get
      {
        if (this.Result == null)
          return 100;
        else
          return this.Result.cols.Length * this.Result.plotSize;
      }
    }

    public override int TotalHeight
    {
      get
      {
        if (this.Result == null)
          return 100;
        else
          return this.Result.rows.Length * this.Result.plotSize;
      }
    }

    protected override void OnPaintMainView(IGraphics g, int x, int y, int width, int height)
    {
        using (System.Drawing.Brush background = new SolidBrush(this.plotBg))
            g.FillRectangle(background, 0.0f, 0.0f, (float)width, (float)height);
        int bottomOffset = 0;
        // When the grid is shorter than the view, bottomOffset pushes it down to the bottom edge. For
        // example, height 500 and TotalHeight 300 give bottomOffset 200. Click handling applies the same
        // offset.
        if (this.TotalHeight < height)
            bottomOffset = height - this.TotalHeight;
        Pen pen = new Pen(this.plotSeparator);

        // Draws rows.Length + 1 lines so both the top and bottom edges of the grid are ruled; the
        // next loop does the same for columns.
        for (int index = 0; index <= this.Result.rows.Length; ++index)
            g.DrawLine(pen, 0.0f, (float)(index * this.Result.plotSize - y + bottomOffset), (float)width, (float)(index * this.Result.plotSize - y + bottomOffset));
        for (int index = 0; index <= this.Result.cols.Length; ++index)
            g.DrawLine(pen, (float)(index * this.Result.plotSize - x), (float)bottomOffset, (float)(index * this.Result.plotSize - x), (float)(height + bottomOffset));
        pen.Dispose();

        // Picks the cells overlapping the view, with an exclusive end. The start steps back one
        // extra cell so a partly scrolled-out plot is still painted. For example, plotSize 100, y
        // 250 and bottomOffset 0 give a first row of 1.
        int firstRow = Math.Max((y - bottomOffset - this.Result.plotSize) / this.Result.plotSize, 0);
        int endRow = Math.Min((height + y - bottomOffset) / this.Result.plotSize + 1, this.Result.rows.Length);
        // Same visible-range rule as for rows, without bottomOffset because the grid is only
        // pushed down, never sideways.
        int firstCol = Math.Max((x - this.Result.plotSize) / this.Result.plotSize, 0);
        int endCol = Math.Min((width + x) / this.Result.plotSize + 1, this.Result.cols.Length);

        for (int i = firstRow; i < endRow; ++i)
        {
            for (int j = firstCol; j < endCol; ++j)
            {
                // Top-left of the cell in view coordinates. For example, j 3, plotSize 100 and x
                // 250 give xm 50.
                int xm = -x + j * this.Result.plotSize;
                int ym = -y + bottomOffset + i * this.Result.plotSize;
                this.PaintSmallScatterplot(g, i, j, xm, ym);
            }
        }
    }

    protected override void OnPaintRowHeaderView(IGraphics g, int y, int height)
    {
        // Uses the same bottomOffset and row range as OnPaintMainView so the axis strips line up
        // with the plots beside them.
        int bottomOffset = 0;
        if (TotalHeight < height)
            bottomOffset = height - TotalHeight;
        int firstRow = Math.Max((y - bottomOffset - Result.plotSize) / Result.plotSize, 0);
        int endRow = Math.Min((height + y - bottomOffset) / Result.plotSize + 1, Result.rows.Length);

        for (int irow = firstRow; irow < endRow; ++irow)
            PaintSmallRowAxis(g, irow, -y + bottomOffset);
    }

    protected override void OnPaintColumnFooterView(IGraphics g, int x, int width)
    {
        // The footer scrolls only sideways, so it needs the column range alone.
        int firstCol = Math.Max((x - Result.plotSize) / Result.plotSize, 0);
        int endCol = Math.Min((width + x) / Result.plotSize + 1, Result.cols.Length);

        for (int icol = firstCol; icol < endCol; ++icol)
            PaintSmallColumnAxis(g, icol, -x);
    }

    private void PaintSmallRowAxis(IGraphics g, int irow, int ym)
    {
      // Each row axis gets a strip 36 pixels wide and one cell high.
      this.MultiScatterControl.rowAxis[irow].OnPaint(g, 0, ym + irow * this.Result.plotSize, 36, this.Result.plotSize);
    }

    private void PaintSmallColumnAxis(IGraphics g, int icol, int xm)
    {
      this.MultiScatterControl.colAxis[icol].OnPaint(g, xm + icol * this.Result.plotSize, 0, this.Result.plotSize, 36);
    }

    /// <summary>
    /// Draws one cell in layers, each over the previous: cached points, selected points, equation
    /// curves, correlation text, then the red frame. Diagonal cells, where the row and the column
    /// show the same variable, stay empty.
    /// </summary>
    protected void PaintSmallScatterplot(IGraphics g, int irow, int icol, int xm, int ym)
    {
        // 确保需要的数据和属性已经被初始化或赋予
        if (Result == null || Result.rows[irow] == Result.cols[icol])
            return;

        float[] fy = Result.dataMatrix[Result.rows[irow]];

        float[] fx = Result.dataMatrix[Result.cols[icol]];
        // 数据缺失就是空格，直接返回
        if (fx == null || fy == null)
            return;

        if (MultiScatterControl == null)
            return;

        // 绘制图像
        Bitmap bitmap = GetBitmap(fx, fy, irow, icol);
        // Both bitmaps have white made transparent, so the overlay below shows the base points
        // through it.
        g.DrawImageUnscaled(bitmap, xm, ym);


        if (Selection != null && Selection.Length > 0)
        {
            Bitmap bitmapSelected = GetBitmapSelected(fx, fy, irow, icol);
            g.DrawImageUnscaled(bitmapSelected, xm, ym);
        }

        // The equations are drawn into a bitmap of the cell, which keeps them inside it.
        if (drawFunctions != null && Result.GetEquationCount() > 0)
        {
            // Model ranges belong to data variables, so the lambdas use the variable indices, not
            // the grid positions.
            int col = Result.cols[icol];
            int row = Result.rows[irow];
            // This bitmap is rebuilt on every paint and never cached, so curve changes show at
            // once without invalidating.
            using (Bitmap bitmapFunctions = new Bitmap(Result.plotSize, Result.plotSize))
            {
                using (Graphics gf = Graphics.FromImage(bitmapFunctions))
                    drawFunctions(new CGraphics(gf), Result.plotSize, Result.plotSize, (v, w) => Model2ViewX((float)v, col), (v, h) => Model2ViewY((float)v, row), (p, w) => View2ModelX(p, col), (p, h) => View2ModelY(p, row));
                g.DrawImageUnscaled(bitmapFunctions, xm, ym);
            }
        }

        if (MultiScatterControl.ShowCorrelation)
        {
            string correlationString = Result.GetCorrelationString(irow, icol, MultiScatterControl.DrawCorrelationIndex);

            if (correlationString != null)
            {
                using (SolidBrush brush = new SolidBrush(correlationStringColor))
                    g.DrawString(correlationString, font, brush, (float)xm, (float)ym);
            }


      }
        // The frame is inset by 1 pixel on each side so it falls inside the separator lines.
        if (!MultiScatterControl.IsSelected(irow, icol))
            return;

        using (Pen pen = new Pen(selectionPlotColor))
            g.DrawRectangle(pen, (float)xm + 1, (float)ym + 1, (float)Result.plotSize - 2, (float)Result.plotSize - 2);
    }

    /// <summary>
    /// Builds the orange overlay for one cell, drawing only points whose index is in Selection.
    /// Each square is at least 3 pixels wide, so a selected point with symbol size 0 or 1 still
    /// shows.
    /// </summary>
    private Bitmap CreateBitmapSelected(IList<float> fx, IList<float> fy, int irow, int icol)
    {        
        UnsafeBitmap unsafeBitmap = new UnsafeBitmap(Result.plotSize, Result.plotSize);
        unsafeBitmap.LockBitmap();
        unsafeBitmap.FillRectangle(Color.White, 0, 0, Result.plotSize, Result.plotSize);

        for (int i = 0; i < fx.Count; i++)
        {
            if (Array.BinarySearch(Selection, i) < 0)
            {
                continue; // Skip if point is not selected
            }

            float x = fx[i];
            float y = fy[i];

            if (float.IsNaN(x) || float.IsInfinity(x) || float.IsNaN(y) || float.IsInfinity(y))
            {
                continue; // Skip if point is NaN or Infinity
            }

            int viewX = Model2ViewX(x, Result.cols[icol]);
            int viewY = Model2ViewY(y, Result.rows[irow]);

            SymbolProperties properties = MultiScatterControl.GetSymbolProperties(i);

            // Ensure a minimum size for visibility
            int effectiveSize = Math.Max(properties.Size, 3);
            // Clamping at 0 moves squares near the top or left edge inward. For example, viewX 1
            // with size 3 gives drawX 0.
            int drawX = Math.Max(0, viewX - effectiveSize / 2);
            int drawY = Math.Max(0, viewY - effectiveSize / 2);

            // Fill the point region with the specified color
            unsafeBitmap.FillRectangle(selectionPointColor, drawX, drawY, effectiveSize, effectiveSize);
        }

        unsafeBitmap.UnlockBitmap();

        Bitmap result = unsafeBitmap.Bitmap;
        // Every pure white pixel becomes transparent, including any square drawn in white.
        result.MakeTransparent(Color.White); // Make white areas transparent
        return result;
    }

    /// <summary>
    /// Cache hits return the stored bitmap itself. Callers must not dispose it; InvalidatePlots
    /// owns its lifetime.
    /// </summary>
    private Bitmap GetBitmap(IList<float> fx, IList<float> fy, int irow, int icol)
    {
      Tuple<int, int> key = new Tuple<int, int>(irow, icol);
      if (this.bitmapCache.ContainsKey(key))
        return this.bitmapCache[key];
      Bitmap bitmap = this.CreateBitmap(fx, fy, irow, icol);
      this.bitmapCache.Add(key, bitmap);
      return bitmap;
    }

    private Bitmap GetBitmapSelected(IList<float> fx, IList<float> fy, int irow, int icol)
    {
      Tuple<int, int> key = new Tuple<int, int>(irow, icol);
      if (this.bitmapCacheSelected.ContainsKey(key))
        return this.bitmapCacheSelected[key];
      Bitmap bitmap = this.CreateBitmapSelected(fx, fy, irow, icol);
      this.bitmapCacheSelected.Add(key, bitmap);
      return bitmap;
    }

    /// <summary>
    /// Renders one cell's points group by group in the order from GetIndexSplits. Later groups
    /// paint over earlier ones wherever their squares overlap.
    /// </summary>
    private Bitmap CreateBitmap(IList<float> fx, IList<float> fy, int irow, int icol)
    {
        UnsafeBitmap unsafeBitmap = new UnsafeBitmap(Result.plotSize, Result.plotSize);
        unsafeBitmap.LockBitmap();
        unsafeBitmap.FillRectangle(Color.White, 0, 0, Result.plotSize, Result.plotSize);


        IEnumerable<int[]> indexSplits = GetIndexSplits(fx, fy);

        foreach (int[] splitGroup in indexSplits)
        {
            foreach (int index in splitGroup)
            {
                float x = fx[index];
                float y = fy[index];

                if (float.IsNaN(x) || float.IsInfinity(x) || float.IsNaN(y) || float.IsInfinity(y))
                {
                    continue; // Skip if point is NaN or Infinity
                }

                int viewX = Model2ViewX(x, Result.cols[icol]);
                int viewY = Model2ViewY(y, Result.rows[irow]);

                SymbolProperties properties = MultiScatterControl.GetSymbolProperties(index);

                int size = properties.Size;
                // Points with symbol size 0 are left out of the base bitmap, though the selection
                // overlay still shows them when selected.
                if (size == 0)
                {
                    continue; // Skip if size is zero
                }

                // A square is centred on its point by stepping back half its size. For example,
                // viewX 40 and size 5 give drawX 38.
                int drawX = Math.Max(0, viewX - size / 2);
                int drawY = Math.Max(0, viewY - size / 2);

                // Fill the specified pixel area with the specified color
                unsafeBitmap.FillRectangle(properties.Color, drawX, drawY, size, size);
            }
        }

        unsafeBitmap.UnlockBitmap();

        Bitmap result = unsafeBitmap.Bitmap;
        result.MakeTransparent(Color.White); // Make white areas transparent
        return result;
    }

    /// <summary>
    /// Maps a pixel offset in a cell back to a model value, which the equation callback uses. For
    /// example, min 0, max 10, plotSize 100 and ix 25 give 2.5.
    /// </summary>
    private double View2ModelX(int ix, int col)
    {
      return this.MultiScatterControl.GetPlotMin(col) + (double) ix / (double) this.Result.plotSize * (this.MultiScatterControl.GetPlotMax(col) - this.MultiScatterControl.GetPlotMin(col));
    }

    /// <summary>
    /// The pixel y runs downward, so it is measured from the cell bottom. For example, iy 75 with
    /// min 0, max 10 and plotSize 100 gives 2.5.
    /// </summary>
    private double View2ModelY(int iy, int row)
    {
      return this.MultiScatterControl.GetPlotMin(row) + (double) (this.Result.plotSize - iy) / (double) this.Result.plotSize * (this.MultiScatterControl.GetPlotMax(row) - this.MultiScatterControl.GetPlotMin(row));
    }

    /// <summary>
    /// Linear scaling of the variable's plot range onto the cell, rounded to a pixel. For example,
    /// min 0, max 10, plotSize 100 and x 2.5 give 25.
    /// </summary>
    private int Model2ViewX(float x, int col)
    {
      return (int) Math.Round(((double) x - this.MultiScatterControl.GetPlotMin(col)) / (this.MultiScatterControl.GetPlotMax(col) - this.MultiScatterControl.GetPlotMin(col)) * (double) this.Result.plotSize);
    }

    private int Model2ViewY(float y, int row)
    {
      // The value is flipped so larger values sit higher in the cell. For example, y 2.5 on the
      // range 0 to 10 with plotSize 100 gives 75.
      return this.Result.plotSize - (int) Math.Round(((double) y - this.MultiScatterControl.GetPlotMin(row)) / (this.MultiScatterControl.GetPlotMax(row) - this.MultiScatterControl.GetPlotMin(row)) * (double) this.Result.plotSize);
    }

    /// <summary>
    /// Groups the indices of finite points by symbol color. The groups are returned in the reverse
    /// of the order that ArrayUtils.Order gives for their sizes, and CreateBitmap paints them in
    /// that sequence.
    /// </summary>
    private IEnumerable<int[]> GetIndexSplits(IList<float> fx, IList<float> fy)
    {
        Dictionary<Color, List<int>> dictionary = new Dictionary<Color, List<int>>();

        for (int i = 0; i < fx.Count; i++)
        {
            float x = fx[i];
            float y = fy[i];

            // Skip invalid points (NaN or Infinity)
            if (float.IsNaN(x) || float.IsInfinity(x) || float.IsNaN(y) || float.IsInfinity(y))
                continue;

            // Get symbol properties and color for the current point

            SymbolProperties symbolProperties = MultiScatterControl.GetSymbolProperties(i);
            Color color = symbolProperties.Color;

            if (!dictionary.ContainsKey(color))
                dictionary[color] = new List<int>();

            dictionary[color].Add(i);

        }

        // Convert dictionary values (lists of indices) into an array
        List<int>[] values = ArrayUtils.GetValues<Color, List<int>>(dictionary);
        int[] counts = new int[values.Length];

        for (int i = 0; i < counts.Length; i++)
            counts[i] = values[i].Count;

        // Order indices based on the counts
        int[] order = ArrayUtils.Order(counts);
        Array.Reverse(order);

        int[][] result = new int[values.Length][];
        for (int i = 0; i < result.Length; i++)
            result[i] = values[order[i]].ToArray();

        return result;
    }


    /// <summary>
    /// Arrow keys move the plot selection one cell, and every key is still passed on to the base
    /// class.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      switch (keyData)
      {
        case Keys.Down:
          this.MoveSelectionDown();
          break;
        case Keys.Up:
          this.MoveSelectionUp();
          break;
        case Keys.Left:
          this.MoveSelectionLeft();
          break;
        case Keys.Right:
          this.MoveSelectionRight();
          break;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Maps the click to a grid cell using the same bottomOffset as painting. A cell with an entry
    /// in rectToTable selects its plots-table row, and Ctrl held is passed along. Any other cell
    /// clears the table selection. Both paths end with SelectPlot.
    /// </summary>
    protected override void OnMouseClickMainView(BasicMouseEventArgs e)
    {
      int bottomOffset = 0;
      if (this.TotalHeight < e.Height)
        bottomOffset = e.Height - this.TotalHeight;
      // VisibleX and VisibleY turn view coordinates into grid coordinates. For example, VisibleX
      // 300, e.X 50 and plotSize 100 give column 3.
      int col = (this.VisibleX + e.X) / this.Result.plotSize;
      int row = (this.VisibleY + e.Y - bottomOffset) / this.Result.plotSize;
      // A click in the empty band above a short grid lies before row 0, though the division
      // rounds it to 0.
      if (this.VisibleY + e.Y < bottomOffset || row < 0 || col < 0 || row >= this.Result.rows.Length || col >= this.Result.cols.Length)
        return;
      Tuple<int, int> tuple = new Tuple<int, int>(row, col);
      if (!this.Result.rectToTable.ContainsKey(tuple))
      {
        this.MultiScatterControl.PlotsTableView.ClearSelection();
        this.MultiScatterControl.SelectPlot();
      }
      else
      {
        int tableRow = this.Result.rectToTable[tuple];
        this.MultiScatterControl.PlotsTableView.SetSelectedRows(new int[1]
        {
          tableRow
        }, (Control.ModifierKeys & Keys.Control) == Keys.Control, true);
        this.MultiScatterControl.SelectPlot();
      }
    }

    /// <summary>
    /// Acts only when exactly one table row is selected. It reads that row's 1-based "Row index"
    /// and "Column index" and moves one cell down. If the move lands on the diagonal cell it steps
    /// one further, and it stops at the grid edge. For example, rows {0,1,2} with cols {1} from row
    /// 0 skip row 1 and land on row 2. The target cell must have an entry in rectToTable.
    /// </summary>
    private void MoveSelectionDown()
    {
      int[] selectedRows = this.MultiScatterControl.PlotsTableView.GetSelectedRows();
      if (selectedRows.Length != 1)
        return;
      int selectedIndex = selectedRows[0];
      BaseLib.Forms.Table.DataRow2 row = this.Result.plotsTable.GetRow(selectedIndex);
      int currentRow = (int) row["Row index"] - 1;
      int col = (int) row["Column index"] - 1;
      int newRow = currentRow + 1;
      if (newRow >= this.Result.rows.Length)
        return;
      if (this.Result.rows[newRow] == this.Result.cols[col])
      {
        ++newRow;
        if (newRow >= this.Result.rows.Length)
          return;
      }
      // Replacing the selection with the single new row keeps the one-row precondition for the
      // next arrow press.
      int newIndex = this.Result.rectToTable[new Tuple<int, int>(newRow, col)];
      this.MultiScatterControl.PlotsTableView.ClearSelection();
      this.MultiScatterControl.PlotsTableView.SetSetectedIndex(newIndex);
      this.MultiScatterControl.SelectPlot();
    }

    /// <summary>
    /// Mirror of MoveSelectionDown that moves up and stops before row 0.
    /// </summary>
    private void MoveSelectionUp()
    {
      int[] selectedRows = this.MultiScatterControl.PlotsTableView.GetSelectedRows();
      if (selectedRows.Length != 1)
        return;
      int selectedIndex = selectedRows[0];
      BaseLib.Forms.Table.DataRow2 row = this.Result.plotsTable.GetRow(selectedIndex);
      int currentRow = (int) row["Row index"] - 1;
      int col = (int) row["Column index"] - 1;
      int newRow = currentRow - 1;
      if (newRow < 0)
        return;
      if (this.Result.rows[newRow] == this.Result.cols[col])
      {
        --newRow;
        if (newRow < 0)
          return;
      }
      int newIndex = this.Result.rectToTable[new Tuple<int, int>(newRow, col)];
      this.MultiScatterControl.PlotsTableView.ClearSelection();
      this.MultiScatterControl.PlotsTableView.SetSetectedIndex(newIndex);
      this.MultiScatterControl.SelectPlot();
    }

    /// <summary>
    /// Moves one column left in the same row, skipping the diagonal cell as the vertical moves do.
    /// </summary>
    private void MoveSelectionLeft()
    {
      int[] selectedRows = this.MultiScatterControl.PlotsTableView.GetSelectedRows();
      if (selectedRows.Length != 1)
        return;
      int selectedIndex = selectedRows[0];
      BaseLib.Forms.Table.DataRow2 row = this.Result.plotsTable.GetRow(selectedIndex);
      int currentRow = (int) row["Row index"] - 1;
      int currentCol = (int) row["Column index"] - 1;
      int newCol = currentCol - 1;
      if (newCol < 0)
        return;
      if (this.Result.rows[currentRow] == this.Result.cols[newCol])
      {
        --newCol;
        if (newCol < 0)
          return;
      }
      int newIndex = this.Result.rectToTable[new Tuple<int, int>(currentRow, newCol)];
      this.MultiScatterControl.PlotsTableView.ClearSelection();
      this.MultiScatterControl.PlotsTableView.SetSetectedIndex(newIndex);
      this.MultiScatterControl.SelectPlot();
    }

    /// <summary>
    /// Moves one column right, stopping at cols.Length, with the same diagonal skip and rectToTable
    /// lookup.
    /// </summary>
    private void MoveSelectionRight()
    {
      int[] selectedRows = this.MultiScatterControl.PlotsTableView.GetSelectedRows();
      if (selectedRows.Length != 1)
        return;
      int selectedIndex = selectedRows[0];
      BaseLib.Forms.Table.DataRow2 row = this.Result.plotsTable.GetRow(selectedIndex);
      int currentRow = (int) row["Row index"] - 1;
      int currentCol = (int) row["Column index"] - 1;
      int newCol = currentCol + 1;
      if (newCol >= this.Result.cols.Length)
        return;
      if (this.Result.rows[currentRow] == this.Result.cols[newCol])
      {
        ++newCol;
        if (newCol >= this.Result.cols.Length)
          return;
      }
      int newIndex = this.Result.rectToTable[new Tuple<int, int>(currentRow, newCol)];
      this.MultiScatterControl.PlotsTableView.ClearSelection();
      this.MultiScatterControl.PlotsTableView.SetSetectedIndex(newIndex);
      this.MultiScatterControl.SelectPlot();
    }
  }
}
