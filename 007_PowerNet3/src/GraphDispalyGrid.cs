/*
 * Tracks which cells of a two-dimensional layout grid hold something. Each int cell is 0 when
 * empty, a positive task id placed by SetItem, or a value from SetSpecialMarker, of which
 * GetSpecialItem reports only negative ones. Writes at or past the logical limits XMax and YMax
 * grow the backing array, and the writers record the highest x and y ever written.
 * ShrinkUnusedSpace later pulls the logical limits in to just past that used extent without
 * reallocating, which narrows what GetItem and IsValidGridPosition accept until another write
 * widens them again. IssueLinkPair stores two task ids as an unordered pair, and ViewParamaters is
 * a plain holder of scroll, scale and panning values.
 */
using System;
using System.Drawing;

namespace PowerNet3
{
    public class GraphDispalyGrid
    {
        /// <summary>
        /// Indexed as [x, y], so dimension 0 is x and dimension 1 is y; cells past the used extent
        /// stay 0 because every write first raises that extent.
        /// </summary>
        private int[,] _Grid;
        /// <summary>
        /// Logical last valid x index; it starts as the array's last index, ShrinkUnusedSpace can
        /// lower it below the array size, and AutoResizeArray resets it to the array's last index.
        /// </summary>
        private int _Xmax = - 1;
        private int _Ymax = - 1;
        private int MaximumXSize = - 1;
        private int MaximumYSize = -1;
        /// <summary>
        /// Highest x ever written, -1 while nothing is placed; it is never lowered, not even by
        /// ClearItem.
        /// </summary>
        private int _MaxUsedX = -1;
        private int _MaxUsedY = -1;

        public GraphDispalyGrid(int Xsize, int Ysize)
        {
            _Grid = new int[Xsize, Ysize];
            _Xmax = Xsize-1;
            _Ymax = Ysize-1;
            MaximumXSize = Xsize * 3 + 20;
            MaximumYSize = Ysize * 3 + 20;
        }
        /// <summary>
        /// Only grows; _Xmax and _Ymax are set afterwards to the last valid index of the array,
        /// as set by the constructor.
        /// </summary>
        private void AutoResizeArray(int X, int Y)
        {
            // Also runs when _Xmax was lowered by ShrinkUnusedSpace but the array is already big
            // enough; the loop then does not grow, nothing is copied and _Xmax returns to the
            // array's last index, e.g. 23 rows shrunk to 6 and a write at x=6 restores 22.
            if (X >= _Xmax )
            {
                // Grows by 30% plus 10 per step until the coordinate lies below the last index, as
                // the drawing loops stop short of XMax, so a grid of 10 rows becomes 23.
                int newRows = _Grid.GetLength(0);
                while (X >= newRows - 1)
                    newRows = (int)(newRows * 1.3)+10 ;
                if (newRows > _Grid.GetLength(0))
                    ResizeArrayAddRows(ref _Grid, newRows);
                _Xmax = newRows - 1;
            }

            if (Y >= _Ymax)
            {
                int newCols = _Grid.GetLength(1);
                while (Y >= newCols - 1)
                    newCols = (int)(newCols * 1.3) + 10;
                if (newCols > _Grid.GetLength(1))
                    ResizeArrayAddColumns(ref _Grid, newCols);
                _Ymax = newCols - 1;
            }
        }
        
        /// <summary>
        /// Array.Copy treats the rectangular array as one row-major block, so with the column count
        /// unchanged a single copy of all elements keeps each [x, y] in place and the added rows
        /// are zero. newRowNum must not be below the current row count, since every element is
        /// copied.
        /// </summary>
        internal void ResizeArrayAddRows(ref int[,] original, int newRowNum)
        {
            // Determine the number of columns in original array
            int original_columns = original.GetLength(1);

            int[,] newArray = new int[newRowNum, original_columns];

            int mincolumns = original.GetLength(0) * original_columns;

            Array.Copy(original, 0, newArray, 0, mincolumns);

            original = newArray;
        }
        /// <summary>
        /// Because the row length changes, each row is copied separately to its new offset: growing
        /// 2×3 to 2×5 moves row 1 from flat offset 3 to flat offset 5, and columns 3 and 4 stay
        /// zero. NewColLimit must be at least the current column count.
        /// </summary>
        internal  void ResizeArrayAddColumns(ref int[,] original, int NewColLimit)
        {
            // Determine the number of rows in original array
            int original_rows = original.GetLength(0);

            // Determine the number of columns in original array
            int original_columns = original.GetLength(1);

            // Define auxilary array with original number of rows
            // and the new number of columns.
            int[,] numersAux = new int[original_rows, NewColLimit];

            // Determine the number of columns in numersAux array
            int numersAux_columns = numersAux.GetLength(1);

            // Loop all items of every row of original array and
            // store them to numersAux array.
            for (int i = 0; i < original_rows; i++)
                Array.Copy(original, i * original_columns, numersAux, i * numersAux_columns, original_columns);

            // Replace original array with numersAux array.
            original = numersAux;
        }

        public int XMax
        {
            get { return _Xmax; }
        }
        public int YMax
        {
            get { return _Ymax; }
        }
        public int XMaxUsed
        {
            get { return _MaxUsedX; }
        }
        /// <summary>
        /// Unlike XMaxUsed, this returns one past the highest y written, so it gives 0 when nothing
        /// is placed while XMaxUsed gives -1.
        /// </summary>
        public int YMaxUsed
        {
            get { return _MaxUsedY+1; }
        }

        public bool isOccupied(Point GridPosition)
        {
            return isOccupied(GridPosition.X, GridPosition.Y);
        }

        /// <summary>
        /// Any nonzero value counts, tasks and special markers alike; there is no check against
        /// XMax, so coordinates outside the array throw from the indexer.
        /// </summary>
        public bool isOccupied(int X, int Y)
        {
            if (_Grid[X, Y] == 0)
            {
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Only positive values count, so a cell holding a negative marker reads as free here but
        /// as occupied in isOccupied.
        /// </summary>
        public bool isOccupiedByTask(Point GridPosition)
        {
            if (_Grid[GridPosition.X, GridPosition.Y] > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Grows the grid first, so a coordinate beyond the array reads as empty instead of
        /// throwing; negative coordinates are not checked and still fail on the indexer.
        /// </summary>
        public bool isOccupiedWithExtend(int x, int y)
        {
            if ((x >= _Xmax) || (y >= _Ymax))
                AutoResizeArray(x, y);

            if (_Grid[x, y] == 0)
            {                
                return false;
            }
            else
            {
                
                return true;
            }
        }
        public void SetItem(int x, int y ,int  Taskid)
        {
            if ((x < 0) || (y < 0))
                throw (new Exception("Invalid coordinate value."));

            // Rejecting ids below 1 keeps 0 meaning empty and leaves negative values to
            // SetSpecialMarker. A filled cell is never overwritten here; it has to be cleared with
            // ClearItem first.
            if (Taskid < 1)
                throw (new Exception("Invalid taskid"));

            if ((x >= _Xmax) || (y >= _Ymax))
                AutoResizeArray(x, y);

            if (x > _MaxUsedX)
                _MaxUsedX = x;
            if (y > _MaxUsedY)
                _MaxUsedY = y;
            

            if (_Grid[x, y] == 0)
            {
                _Grid[x, y] = Taskid;
            }
            else
            {
                throw (new Exception("Cell is already populated."));
            }
        }

        
        /// <summary>
        /// Unlike SetItem, neither the coordinates nor the value are checked; a value of 0 leaves
        /// the cell empty, and a negative coordinate fails on the array indexer.
        /// </summary>
        public void SetSpecialMarker(int x, int y ,int  Taskid)
        {
            if ((x >= _Xmax) || (y >= _Ymax))
                AutoResizeArray(x, y);

            if (x > _MaxUsedX)
                _MaxUsedX = x;
            if (y > _MaxUsedY)
                _MaxUsedY = y;


            if (_Grid[x, y] == 0)
            {
                _Grid[x, y] = Taskid;
            }
            else
            {
                throw (new Exception("Cell is already populated."));
            }
        }
        /// <summary>
        /// Only the cell is reset; _MaxUsedX and _MaxUsedY keep their values, and an x or y past
        /// the array throws from the indexer.
        /// </summary>
        public void ClearItem(int x, int y )
        {
            if ((x < 0) || (y < 0))
                throw (new Exception("Invalid coordinate value."));

            _Grid[x, y] = 0;
         }

        /// <summary>
        /// Bounds are inclusive and use the logical limits, so after ShrinkUnusedSpace a position
        /// that lies inside the array can still be reported invalid.
        /// </summary>
        internal bool IsValidGridPosition(Point GridCoord)
        {
            if ((GridCoord.X < 0) || (GridCoord.Y < 0))
                return false;

           else if ((GridCoord.X > _Xmax) || (GridCoord.Y > _Ymax))
                return false;
            
            else
                return true;
        }
        public int GetItem(Point GridCoord)
        {
            if ((GridCoord.X < 0) || (GridCoord.Y < 0))
                throw (new Exception("Invalid coordinate value."));
            if ((GridCoord.X > _Xmax) || (GridCoord.Y > _Ymax))
                throw (new Exception("Invalid coordinate value."));

            return _Grid[GridCoord.X, GridCoord.Y];
        }
        public int GetItem(int X, int Y)
        {
            if ((X < 0) || (Y < 0))
                throw (new Exception("Invalid coordinate value."));
            if ((X > _Xmax) || (Y > _Ymax))
                throw (new Exception("Invalid coordinate value."));

            return _Grid[X, Y];
        }
        /// <summary>
        /// No bounds checks are made here, and every non-negative value, task ids included, is
        /// reported as 0.
        /// </summary>
        public int GetSpecialItem(int X, int Y)
        {
            int t = _Grid[X, Y];

            if (t < 0)
                return t;
            else
                return 0;
            
        }
        /// <summary>
        /// Only moves the logical limits, keeping two spare indices past the used extent: with
        /// _MaxUsedX 4 and _Xmax 22, _Xmax becomes 6. The array keeps its size, and the limits are
        /// never raised here.
        /// </summary>
        public void ShrinkUnusedSpace()
        {
            // A grid with nothing placed keeps its limits.
            if (_MaxUsedX == -1 || _MaxUsedY== -1)
                return;

            if (_MaxUsedX + 2 < _Xmax)
                _Xmax = _MaxUsedX + 2;
            if (_MaxUsedY + 2 < _Ymax)
                _Ymax = _MaxUsedY + 2;
        }
    }
    public class IssueLinkPair 
    {
        private int ta =-1;
        private int tb =-1;

        /// <summary>
        /// Stores the smaller id in ta and the larger in tb, so (5, 3) and (3, 5) give the same
        /// pair; equal ids land in the else branch with the same value in both fields.
        /// </summary>
        public IssueLinkPair(int FromTaskID, int ToTaskID)
        {
            if (FromTaskID < ToTaskID)
            {
                ta = FromTaskID;
                tb = ToTaskID;
            }
            else
            {
                tb = FromTaskID;
                ta = ToTaskID;
            }
        }
        public int TaskAI_D
        {
            get { return ta; }
        }
        public int TaskB_ID
        {
            get { return tb; }
        }
       
        /// <summary>
        /// Compares the normalized ids, so link direction does not affect equality; anything that
        /// is not an IssueLinkPair, null included, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            IssueLinkPair t = obj as IssueLinkPair;

            if (t == null)
                return false;

            if (t.TaskAI_D != ta)
                return false;

            if (t.TaskB_ID != tb)
                return false;

            return true;
        }
    }
    /// <summary>
    /// Public mutable fields and one property, none validated; values are stored exactly as set.
    /// </summary>
    public class ViewParamaters
    {
        private int _HorScroll = 0;
        public int HorScroll
        {
            get { return _HorScroll; }
            set { _HorScroll = value; }
        }
       
        
        public float HVScreenScale = 1;
        public float HVPrintScale = 1;
        
        public int VertScroll = 0;
        public bool MousePanning = false;
        public int MousePanFirstX = 0;
        public int MousePanFirstY = 0;
        public int MousePanScrollFirstH = 0;
        public int MousePanScrollFirstV = 0;
        public Size WorldPageSize = new Size(3000, 1000);
        public int ScaleIndex = 25;
        public bool Aux1 = false;
        public Size MinimapImageAreaSize = new Size(300, 100);
    }
}
