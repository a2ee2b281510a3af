/*
 * Runs a user Compute handler over an index range while showing a small form with a progress bar
 * and a Cancel button. ProgressDialog.Start either builds a ProgressThread, which fires Initialize
 * on the caller's thread and then loops Compute on a worker thread, or runs the same loop
 * synchronously when ThreadBypass is set. While the worker runs, a Windows Forms timer on the UI
 * thread raises ProgressUpdate with peCycle and then Progress every UpdateInterval ms. Cancel and
 * Counter are shared by both threads: Cancel true means idle or stop requested, and loopthread
 * stays non-null until CleanPD, invoked back on the form's thread, hides the form, raises CleanUp
 * and clears it.
 */
using System;
using Zalveria.Math.Single.Units;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Zalveria.Math.Single.Controls {   
  internal class ProgressThread {

    internal protected Thread thread;    
    private ThreadStart job; 
    private ProgressDialog pdialog;    
    /// <summary>
    /// Set once the worker has handed cleanup to the form's thread; Stop skips its wait when this
    /// is already true.
    /// </summary>
    public bool IsTerminated;

    /// <summary>
    /// Timer ticks arrive on the UI thread, so progress handlers can touch controls directly.
    /// </summary>
    private void timer_Tick(object sender, EventArgs e) {
      UpdatePD();
    }

    private void DoCycleOperation() { 
      pdialog.DoCompute();
    }

    private void UpdatePD() { 
      pdialog.DoProgressCycle();
    }

    /// <summary>
    /// Runs on the caller's thread before the worker starts, so peInit and Initialize fire and
    /// the form shows before the first Compute.
    /// </summary>
    private void InitPD() { 
      IsTerminated=false;
      pdialog.DoProgressUpdate(MtxProgressEvent.peInit);
      pdialog.DoInitialize();
      if (pdialog.ShowDialog) { 
        if (!pdialog.Form.IsDisposed)
          pdialog.Form.Show();
      }
    }
    
    /// <summary>
    /// Runs on the form's thread through Invoke. Setting loopthread to null is what Stop and
    /// WaitToFinish wait for, and setting Cancel back to true lets Start run again. Both happen
    /// even when a CleanUp or ProgressUpdate handler throws.
    /// </summary>
    private void CleanPD() {                  
      // Stopping the timer and detaching this Tick handler keeps a later run's handler from being
      // joined by this one.
      pdialog.timer.Enabled = false;
      pdialog.timer.Tick -= new EventHandler(timer_Tick);
      if (pdialog.ShowDialog)
        pdialog.Form.Hide();
      try {
        pdialog.DoProgressUpdate(MtxProgressEvent.peCleanUp);
        pdialog.DoCleanup();      
      } finally {
        pdialog.Cancel = true;
        pdialog.loopthread = null;              
      }
    }

    public void IOnTerminate() { 
      CleanPD();
    }
                
    /// <summary>
    /// Worker body. With InternalLoop it calls Compute with Counter running from Min up to Max and
    /// then aborts its own thread, e.g. Min 0 and Max 2 give Compute at Counter 0, 1 and 2;
    /// InfiniteLoop keeps counting until Cancel is set. Without InternalLoop, Compute runs once.
    /// </summary>
    private void Execute() { 
      // The default ThreadName is empty, so unnamed runs get this fixed label.
      if (name=="") {
        name = "MtxVec Thread (unnamed)";
      }
      Thread.CurrentThread.Name=name;
      try {
        if (pdialog.InternalLoop) { 
          // Cancel is checked before each cycle, so a click on Cancel stops the loop once the
          // current Compute returns.
          while ((!pdialog.Cancel)&&(thread.ThreadState!=ThreadState.Aborted)) {
            DoCycleOperation();            
            if (!pdialog.InfiniteLoop) {
              // Aborting this thread skips the rest of the loop and goes straight to the finally
              // block.
              if (pdialog.Counter >= pdialog.Max) 
                Terminate();
              else 
                pdialog.Counter++;
            } else
              pdialog.Counter++;
          }
        } else {
            DoCycleOperation();
        }
      } finally { 
        // The dialog's constructor creates the handle, so cleanup is marshalled to the form's
        // thread; an exception from Invoke is swallowed so IsTerminated is still set.
        if (pdialog.Form.IsHandleCreated) { 
          try { 
            pdialog.Form.Invoke(new OnTerminate(IOnTerminate));
          } catch { }
          IsTerminated=true;
        }
      }
    } 
    
    private string name="";

    /// <summary>
    /// Order matters: the Tick handler is attached and InitPD runs before the worker starts, so
    /// Compute never runs before Initialize.
    /// </summary>
    public ProgressThread(ThreadPriority priority, ProgressDialog PD) { 
      pdialog = PD;
      // ThreadName is used whenever it is not null, even when it is empty.
      name = (pdialog.ThreadName != null)? pdialog.ThreadName : pdialog.Name;
      pdialog.timer.Tick += new EventHandler(timer_Tick);
      InitPD();
      job = new ThreadStart(Execute);
      thread = new Thread(job);      
      thread.Priority = priority;
      thread.Start();      
    }

    /// <summary>
    /// Thread.Abort raises ThreadAbortException in the worker, whose finally block still runs the
    /// cleanup.
    /// </summary>
    public void Terminate() { 
      thread.Abort();
    }

    private delegate void OnTerminate();                      
  }
  
  [ToolboxItem(true)]
  [ToolboxBitmap(typeof(ProgressDialog), "Images.ProgressDialog.bmp")]
  public class ProgressDialog : TMtxComponent {
    
    private bool infiniteloop,threadbypass;
    private int min, max;
    
    private ThreadPriority priority=ThreadPriority.Normal;
    /// <summary>
    /// loops, min and max are kept in step by the Min, Max and Loops setters so that loops = max -
    /// min + 1.
    /// </summary>
    private int loops=1; 
    private string threadname="";
    private bool internalloop = true;
    private bool showdialog = true;
    private int updateinterval= 200;

    /// <summary>
    /// Non-null while a worker runs or waits for cleanup; CleanPD sets it back to null.
    /// </summary>
    internal ProgressThread loopthread;
    internal System.Windows.Forms.Timer timer;    

    private System.Windows.Forms.ProgressBar bar;
    private System.Windows.Forms.Button cancelBtn;
    public int Counter;
    public Form Form;
    /// <summary>
    /// True while idle; Start only runs when it is true, and setting it true asks a running loop to
    /// stop.
    /// </summary>
    public bool Cancel=true;
    
    private event EventHandler InitializeEvent;
    private event EventHandler ProgressEvent;
    private event EventHandler ComputeEvent;    
    private event EventHandler CleanUpEvent;    
    private event UpdateEventHandler ProgressUpdateEvent;

    private void cancelBtn_Click(object sender, EventArgs e) {
      Cancel = true;
    }

    internal void DoCompute() { 
      if (ComputeEvent != null)
        ComputeEvent(this,new EventArgs());
    }

    internal void DoCleanup() { 
      if (CleanUpEvent != null)
        CleanUpEvent(this, new EventArgs());
    }
    
    internal void DoInitialize() { 
      if (InitializeEvent != null) 
        InitializeEvent(this,new EventArgs());
    }   

    internal void DoProgressUpdate(MtxProgressEvent e) { 
      if (ProgressUpdateEvent != null) 
        ProgressUpdateEvent(this,e);
    }

    internal void DoProgress() { 
      if (ProgressEvent != null)
        ProgressEvent(this, new EventArgs());
    }

    /// <summary>
    /// Unlike the threaded path, the timer is not enabled and the form is not shown, so no peCycle
    /// or Progress events fire; the loop ends with break instead of an abort.
    /// </summary>
    private void StartWithoutThread() { 
      // no thread, this is for debuging or in cases where a 
      // shared resource is not thread save and must accessed
      // synchronously      
      DoProgressUpdate(MtxProgressEvent.peInit);
      DoInitialize();
      if (internalloop) { 
        while (!Cancel) {
          DoCompute();                    
          if (!infiniteloop) {
            if (Counter >= max) 
              break;
            Counter++;
          } else
            Counter++;
        }
      } else {
        DoCompute();
      }
      // Reset before cleanup so Start can be called again, even from a CleanUp handler.
      Cancel=true;
      DoProgressUpdate(MtxProgressEvent.peCleanUp);
      DoCleanup();
    }

    public new void Free() { 
      base.Free();      
    }
    
    public ProgressDialog() : base() { 
      
      Form = new Form();            
      Form.SuspendLayout();
      Form.Text = "Processing";
      Form.TopLevel = true;
      Form.ControlBox=false;
      Form.FormBorderStyle=FormBorderStyle.FixedToolWindow;
      Form.StartPosition=FormStartPosition.CenterParent; 
      // The window takes an eighth of the primary screen's working width and a tenth of its
      // height.
      Form.Width=Screen.PrimaryScreen.WorkingArea.Width / 8;
      Form.Height=Screen.PrimaryScreen.WorkingArea.Height / 10;
      // Creating the window handle now lets the worker Invoke cleanup onto this thread and makes
      // the IsHandleCreated check in ProgressThread pass.
      Form.CreateControl();
      IntPtr h = Form.Handle;

      Panel p = new Panel();
      p.Parent = Form;
      p.Height = 34;
      p.BorderStyle = BorderStyle.None;
      p.Dock = DockStyle.Top;
      
      cancelBtn = new System.Windows.Forms.Button();      
      cancelBtn.Parent = (Control)p;
      cancelBtn.Size = new System.Drawing.Size(80, 24);
      // Centres the 80x24 button horizontally in the form and vertically in the 34-pixel panel.
      cancelBtn.Left = (Form.ClientRectangle.Width - cancelBtn.Width) / 2;
      cancelBtn.Top = (p.ClientRectangle.Height - cancelBtn.Height) / 2;
      cancelBtn.TabStop = false;
      cancelBtn.Text = "&Cancel";
      cancelBtn.Click += new System.EventHandler(cancelBtn_Click);            
      p.Controls.Add(cancelBtn);
 
      bar = new System.Windows.Forms.ProgressBar();      
      bar.Parent = Form;
      bar.Location = new System.Drawing.Point(0, 0);
      bar.Dock = DockStyle.Fill;
      bar.Style = ProgressBarStyle.Continuous;      
      // min and max are still 0 here; Start sets the real range on each run.
      DefineProgressBar(bar);      

      Form.Controls.Add(p);
      Form.Controls.Add(bar);
      Form.ResumeLayout();

      timer = new System.Windows.Forms.Timer();
      timer.Interval = updateinterval;     
    }       
    
    /// <summary>
    /// A running worker is stopped first so no cleanup is invoked on a disposed form.
    /// </summary>
    protected override void Dispose(bool disposing) { 
      Stop();      
      if (Form != null) { 
        Form.Dispose();
        Form = null;
      }
      if (timer != null) { 
        timer.Dispose();
        timer=null;
      }
    }
    
    /// <summary>
    /// Aborts a running worker and blocks until its cleanup clears loopthread. Messages are pumped
    /// while waiting because that cleanup reaches this thread through Invoke; without DoEvents both
    /// threads would wait on each other.
    /// </summary>
    public void Stop() { 
      Cancel = true;
      if (loopthread != null) {
        if (!loopthread.IsTerminated) {
          loopthread.Terminate();
          while (loopthread != null) { 
            Application.DoEvents();
            Thread.Sleep(20);
          }          
        }        
      }
    }
    
    /// <summary>
    /// Same abort as Stop, but it returns at once without waiting for cleanup.
    /// </summary>
    public void Terminate() { 
      if (loopthread != null) 
        loopthread.Terminate();
      Cancel = true;
    }

    /// <summary>
    /// Returns at once when no worker exists, as after a bypassed run.
    /// </summary>
    public void WaitToFinish() {
      while (loopthread != null) { 
        Application.DoEvents();
        Thread.Sleep(20);
      }                
    }

    /// <summary>
    /// Ignored while a run is in progress. Counter and the bar are reset to Min, and the timer is
    /// enabled before the worker is created so ticks start with the run.
    /// </summary>
    public void Start() {
      if (Cancel) {
        Counter = min;
        Cancel = false;    
        bar.Minimum = min;
        bar.Maximum = max;
        bar.Value = min;
        if (!threadbypass) {
          timer.Enabled = true;
          loopthread = new ProgressThread(priority,this);   
        } else {
          StartWithoutThread();           
        }
      }
    }
    
    public void DefineProgressBar(ProgressBar pbar) { 
      pbar.Minimum=min;
      pbar.Maximum=max;
      pbar.Value=min;
      pbar.Step=1;
    }

    /// <summary>
    /// Min is set before Max, so the Max setter's clamp decides, e.g. DefineLoop(5, 2) ends with
    /// min 2 and max 2.
    /// </summary>
    public void DefineLoop(int lower, int upper) { 
      this.Min = lower;
      this.Max = upper;
    }

    public void DoProgressCycle() { 
      DoProgressUpdate(MtxProgressEvent.peCycle);
      DoProgress(); 
    }
    
    [Category("Thread"),Description("Executing thread priority."),DefaultValue(ThreadPriority.Normal)]
    public ThreadPriority Priority {
      get { return priority; }
      set { priority = value; }
    }

    [Category("Thread"),Description("Bypass using thread.")]
    public bool ThreadBypass {
      get { return threadbypass; }
      set { threadbypass = value; }
    }
    
    [Category("Thread"),Description("Thread name.")]
    public string ThreadName {
      get { return threadname; }
      set { threadname = value; }
    }
    
    /// <summary>
    /// Keeps min fixed and moves max, e.g. Min 5 with Loops 3 gives Max 7.
    /// </summary>
    [Category("Loop"),DefaultValue(1),Description("Number of loops to execute.")]
    public int Loops {
      get { return loops; }
      set { loops = value; 
            max = min + loops - 1; }
    }

    [Category("Loop"),Description("If false, OnCompute is called only once."),DefaultValue(true)]
    public bool InternalLoop {
      get { return internalloop; }
      set { internalloop = value; }
    }
    
    [Category("Loop"),Description("Call OnCompute until Cancel is changed to true.")]
    public bool InfiniteLoop {
      get { return infiniteloop; }
      set { infiniteloop = value; }
    }
    
    /// <summary>
    /// Raising Min above Max pulls Max up with it, e.g. Max 4 then Min 10 gives Max 10 and Loops 1.
    /// </summary>
    [Category("Loop"),Description("Lower index for main loop.")]
    public int Min { 
      get { return min; } 
      set { min=value;                       
            max=Zalveria.Math.Single.Units.Math387.Max(min,max);
            loops = max - min + 1;
            } 
    }
    
    /// <summary>
    /// Lowering Max below Min pulls Min down, so the range never inverts.
    /// </summary>
    [Category("Loop"),Description("Upper index for main loop.")]    
    public int Max { 
      get { return max; } 
      set { max=value; 
            min=Zalveria.Math.Single.Units.Math387.Min(min,max);
            loops = max - min + 1;
            } 
    }

    /// <summary>
    /// The timer is null after Dispose, hence the check.
    /// </summary>
    [DefaultValue(200),Description("Time interval in ms between calls to OnProgressUpdate.")]
    public int UpdateInterval {
      get { return updateinterval; }
      set { 
        updateinterval=value;
        if (timer != null)
          timer.Interval=updateinterval;
      }
    }

    /// <summary>
    /// Read only when a threaded run starts and ends; the bypassed path never shows the form.
    /// </summary>
    [DefaultValue(true),Description("Display default progress dialog.")]
    public bool ShowDialog { 
      get { return showdialog; }
      set { showdialog=value;}
    }
    
    public event EventHandler Initialize {
      add { InitializeEvent += value; }
      remove { InitializeEvent -= value; }
    }

    public event EventHandler Progress {
      add { ProgressEvent += value; }
      remove { ProgressEvent -= value; }
    }    
    
    public event EventHandler Compute {
      add { ComputeEvent += value; }
      remove { ComputeEvent -= value; }
    }

    public event EventHandler CleanUp {
      add { CleanUpEvent += value; }
      remove { CleanUpEvent -= value; }
    }
    
    public event UpdateEventHandler ProgressUpdate {
      add { ProgressUpdateEvent += value; }
      remove { ProgressUpdateEvent -= value; }
    }           
  }
}
