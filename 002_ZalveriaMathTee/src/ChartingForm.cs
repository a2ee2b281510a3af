/*
 * A WinForms window holding one docked TeeChart control, which, when built with savedproperties
 * true, keeps its position, size and window state in the current user's registry. The stored
 * values are read by the Load handler and written back when the form is disposed. They live in one
 * fixed per-user key with a DrawIt.NET subkey, so every form created with the flag shares one
 * stored placement.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Zalveria.Math;

namespace Zalveria.Math.Tee 
{
	internal class ChartingForm : System.Windows.Forms.Form
	{
		public  Steema.TeeChart.TChart tChart;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set only by the constructor; it controls both the load in ChartingForm_Load and the save
		/// in Dispose.
		/// </summary>
		private bool usereg= true;
		internal static string axformReg="Software\\Zalveria Research\\MtxVec";
		internal static string drawitreg="DrawIt.NET";

		public ChartingForm(bool savedproperties)
		{
			this.usereg=savedproperties;
			InitializeComponent();
		}


		protected override void Dispose( bool disposing )
		{
			// Placement is saved before base.Dispose runs, while the form's bounds and window
			// state can still be read.
			if (usereg) 
				SaveChartingFormProperties();
			
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartingForm));
			this.tChart = new Steema.TeeChart.TChart();
			this.SuspendLayout();
			// 
			// tChart
			// 
			this.tChart.Aspect.View3D = false;
			this.tChart.Axes.Bottom.Automatic = true;
			this.tChart.Axes.Bottom.Grid.ZPosition = 0D;
			this.tChart.Axes.Bottom.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Bottom.Labels.Shadow.Visible = false;
			this.tChart.Axes.Bottom.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Bottom.Title.Shadow.Visible = false;
			this.tChart.Axes.Depth.Automatic = true;
			this.tChart.Axes.Depth.Grid.ZPosition = 0D;
			this.tChart.Axes.Depth.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Depth.Labels.Shadow.Visible = false;
			this.tChart.Axes.Depth.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Depth.Title.Shadow.Visible = false;
			this.tChart.Axes.DepthTop.Automatic = true;
			this.tChart.Axes.DepthTop.Grid.ZPosition = 0D;
			this.tChart.Axes.DepthTop.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.DepthTop.Labels.Shadow.Visible = false;
			this.tChart.Axes.DepthTop.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.DepthTop.Title.Shadow.Visible = false;
			this.tChart.Axes.Left.Automatic = true;
			this.tChart.Axes.Left.Grid.ZPosition = 0D;
			this.tChart.Axes.Left.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Left.Labels.Shadow.Visible = false;
			this.tChart.Axes.Left.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Left.Title.Shadow.Visible = false;
			this.tChart.Axes.Right.Automatic = true;
			this.tChart.Axes.Right.Grid.ZPosition = 0D;
			this.tChart.Axes.Right.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Right.Labels.Shadow.Visible = false;
			this.tChart.Axes.Right.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Right.Title.Shadow.Visible = false;
			this.tChart.Axes.Top.Automatic = true;
			this.tChart.Axes.Top.Grid.ZPosition = 0D;
			this.tChart.Axes.Top.Labels.Font.Shadow.Visible = false;
			this.tChart.Axes.Top.Labels.Shadow.Visible = false;
			this.tChart.Axes.Top.Title.Font.Shadow.Visible = false;
			this.tChart.Axes.Top.Title.Shadow.Visible = false;
			this.tChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tChart.Footer.Font.Shadow.Visible = false;
			this.tChart.Footer.Shadow.Visible = false;
			this.tChart.Header.Font.Shadow.Visible = false;
			this.tChart.Header.Lines = new string[] {
                                            ""};
			this.tChart.Header.Shadow.Visible = false;
			this.tChart.Legend.Font.Shadow.Visible = false;
			this.tChart.Legend.Title.Font.Bold = true;
			this.tChart.Legend.Title.Font.Shadow.Visible = false;
			this.tChart.Legend.Title.Pen.Visible = false;
			this.tChart.Legend.Title.Shadow.Visible = false;
			this.tChart.Location = new System.Drawing.Point(0, 0);
			this.tChart.Name = "tChart";
			this.tChart.Panel.Brush.Color = System.Drawing.Color.White;
			this.tChart.Panel.Shadow.Visible = false;
			this.tChart.Size = new System.Drawing.Size(373, 230);
			this.tChart.SubFooter.Font.Shadow.Visible = false;
			this.tChart.SubFooter.Shadow.Visible = false;
			this.tChart.SubHeader.Font.Shadow.Visible = false;
			this.tChart.SubHeader.Shadow.Visible = false;
			this.tChart.TabIndex = 0;
			this.tChart.Walls.Back.AutoHide = false;
			this.tChart.Walls.Back.Shadow.Visible = false;
			this.tChart.Walls.Bottom.AutoHide = false;
			this.tChart.Walls.Bottom.Shadow.Visible = false;
			this.tChart.Walls.Left.AutoHide = false;
			this.tChart.Walls.Left.Shadow.Visible = false;
			this.tChart.Walls.Right.AutoHide = false;
			this.tChart.Walls.Right.Shadow.Visible = false;
			this.tChart.Zoom.Brush.Color = System.Drawing.Color.Silver;
			// 
			// ChartingForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(373, 230);
			this.Controls.Add(this.tChart);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ChartingForm";
			this.Text = "ChartingForm";
			this.Load += new EventHandler(ChartingForm_Load);
			this.ResumeLayout(false);

		}
		#endregion


		private void SaveChartingFormProperties() 
		{
			RegistryKey Key = Registry.CurrentUser.CreateSubKey(axformReg);
			if (Key!=null) 
			{
				RegistryKey prefKey = Key.CreateSubKey(drawitreg);
				// A maximized or minimized window has a Bounds that does not match its normal
				// size, so RestoreBounds is stored instead and the normal rectangle comes back on
				// the next load.
				Rectangle bounds = (this.WindowState == FormWindowState.Normal) ? this.Bounds : this.RestoreBounds;
				prefKey.SetValue("Left", bounds.Left);
				prefKey.SetValue("Top", bounds.Top);
				prefKey.SetValue("Width", bounds.Width);
				prefKey.SetValue("Height", bounds.Height);
				// Stored as an int so that LoadChartingFormProperties can unbox it straight back
				// into FormWindowState.
				prefKey.SetValue("WindowState", (int)this.WindowState);
			}
			return;    
		}
		private void LoadChartingFormProperties() 
		{
			RegistryKey Key = Registry.CurrentUser.CreateSubKey(axformReg);
			if (Key!=null) 
			{
				RegistryKey prefKey = Key.CreateSubKey(drawitreg);
				if (prefKey!=null) 
				{
					this.SuspendLayout();
					try 
					{
						// These defaults, 0,0 and 200x200, apply to each value that is absent from
						// the registry, for example on the first run.
						int left=0, top=0;
						int width=200, height=200;
						FormWindowState windowstate=FormWindowState.Normal;
						Object o;
						o=prefKey.GetValue("Left");
						if (o!=null) left=Convert.ToInt16(o);
						o=prefKey.GetValue("Top");
						if (o!=null) top=Convert.ToInt16(o);
						o=prefKey.GetValue("Width");
						if (o!=null) width=Convert.ToInt16(o);
						o=prefKey.GetValue("Height");
						if (o!=null) height=Convert.ToInt16(o);
						o=prefKey.GetValue("WindowState");
						if (o!=null) windowstate=(FormWindowState)o;

						this.Location=new System.Drawing.Point(left,top);
						this.Size=new System.Drawing.Size(width,height);
						this.WindowState=windowstate;
						// The chart is sized after the window state is applied, so it matches the
						// final client area.
						this.tChart.Chart.Width=this.ClientSize.Width;
						this.tChart.Chart.Height=this.ClientSize.Height;
					}
					finally 
					{
						// In finally so layout resumes even when a registry read or a conversion
						// throws.
						this.ResumeLayout();
					}
				}
			}
		}

		private void ChartingForm_Load(object sender, EventArgs e) {
			if (usereg) LoadChartingFormProperties();
		}		
	}
}
