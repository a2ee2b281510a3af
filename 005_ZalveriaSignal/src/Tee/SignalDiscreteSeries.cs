/*
 * Draws each visible value as a vertical stem from a shared baseline to the value, with the series
 * pointer drawn on top. Draw computes each point's screen position, baseline and colour once,
 * draws the stems, then draws the pointers from the same records. The baseline is the pixel
 * position of YOrigin when UseYOrigin is set, otherwise one pixel above the vertical axis end.
 * MinYValue and MaxYValue stretch the value range to include the origin. A non-negative
 * TargetZOrder replaces the Z order the base class would compute.
 */
namespace Zalveria.Signal.Tee
{
    using Steema.TeeChart.Styles;
    using System.ComponentModel;
    using System.Drawing;

    public class SignalDiscreteSeries : Points
    {
        internal double FOrigin;
        /// <summary>
        /// -1 means no fixed Z order. Any value above -1 is used as-is by CalcZOrder, and
        /// MoreSameZOrder then returns false.
        /// </summary>
        internal int FTargetZOrder;
        internal bool FUseOrigin;

        public SignalDiscreteSeries(Steema.TeeChart.Chart c) : base(c)
        {
            // Starts at -1 so that, by default, Z order is computed by the base series.
            this.FTargetZOrder = -1;
        }

        protected override void CalcZOrder()
        {
            if (this.FTargetZOrder > -1)
            {
                base.ZOrder = this.FTargetZOrder;
            }
            else
            {
                base.CalcZOrder();
            }
        }

        public override void Draw()
        {

            Steema.TeeChart.Drawing.Graphics3D graphics = base.Chart.Graphics3D;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            // One record per visible point, so the array is empty when nothing is visible; records
            // are filled whether or not the line pen is visible.
            ChartRecord[] recordArray = new ChartRecord[(base.LastVisibleIndex - base.FirstVisibleIndex) + 1];
            for (int i = 0; i < recordArray.Length; i++)
            {
                int valueIndex = base.FirstVisibleIndex + i;
                recordArray[i].X = this.CalcXPos(valueIndex);
                recordArray[i].Y = this.CalcYPos(valueIndex);
                recordArray[i].BottomPos = base.GetOriginPos(valueIndex);
                recordArray[i].Color = base.ValueColor(valueIndex);
                // A point whose colour is empty gets no stem. It still gets a record and is still
                // passed to DrawPointer below.
                if (base.LinePen.Visible && !recordArray[i].Color.IsEmpty)
                {
                    this.PrepareCanvas(recordArray[i].Color);
                    graphics.VerticalLine(recordArray[i].X, recordArray[i].Y, recordArray[i].BottomPos, base.StartZ);
                }
            }
            // Pointers are drawn at the positions and colours computed above.
            if (base.Pointer.Visible)
            {
                for (int i = 0; i < recordArray.Length; i++)
                {
                    base.DrawPointer(recordArray[i].X, recordArray[i].Y, recordArray[i].Color, base.FirstVisibleIndex + i);
                }
            }
        }

        /// <summary>
        /// ValueIndex is not used, so every point shares one baseline.
        /// </summary>
        protected override int GetOriginPos(int ValueIndex)
        {
            int yPos;
            if (this.UseYOrigin)
            {
                yPos = this.CalcYPosValue(this.YOrigin);
            }
            else
            {
                // With no origin, stems run down to the pixel just before the vertical axis end
                // position.
                yPos = this.GetVertAxis.IEndPos - 1;
            }
            return yPos;
        }

        /// <summary>
        /// Called before each stem, so each stem is drawn with the line pen but in its own point
        /// colour.
        /// </summary>
        internal void PrepareCanvas(System.Drawing.Color AColor)
        {
            base.Chart.Graphics3D.Pen = base.LinePen;
            base.Chart.Graphics3D.Pen.Color = AColor;
        }

        /// <summary>
        /// Example: data maximum -3 and YOrigin 0 with UseYOrigin set gives 0, so the axis reaches
        /// the baseline. Without UseYOrigin the base maximum is returned unchanged.
        /// </summary>
        public override double MaxYValue()
        {
            double num1 = base.MaxYValue();
            if (this.UseYOrigin && (num1 < this.YOrigin))
            {
                num1 = this.YOrigin;
            }
            return num1;
        }

        /// <summary>
        /// Mirror of MaxYValue. Example: data minimum 5 and YOrigin 0 gives 0.
        /// </summary>
        public override double MinYValue()
        {
            double num1 = base.MinYValue();
            if (this.UseYOrigin && (num1 > this.YOrigin))
            {
                num1 = this.YOrigin;
            }
            return num1;
        }

        /// <summary>
        /// A fixed Z order reports false here. With no fixed order (-1) the base class decides.
        /// </summary>
        protected override bool MoreSameZOrder()
        {
            bool flag1;
            if (this.FTargetZOrder > -1)
            {
                flag1 = false;
            }
            else
            {
                flag1 = base.MoreSameZOrder();
            }
            return flag1;
        }

        [Browsable(false)]
        public int TargetZOrder
        {
            get { return FTargetZOrder; }
            set { FTargetZOrder = value; }
        }

        [DefaultValue(0), Browsable(true)]
        public bool UseYOrigin
        {
            get { return FUseOrigin; }
            set { FUseOrigin = value; }
        }

        [Browsable(true)]
        public double YOrigin
        {
            get { return FOrigin; }
            set { FOrigin = value; }
        }

        internal struct ChartRecord
        {
            public int BottomPos;
            public Color Color;
            public int X;
            public int Y;
        }
    }
}
