/*
 * Static helpers that let the user pick a .cfg file through a standard file dialog and save or
 * load a TMtxComponent template there. LoadTemplate and SaveTemplate set the component's
 * BlockAssign before the dialog and file work and clear it afterwards. Each helper returns false
 * when the dialog is cancelled.
 */
using System;
using System.IO;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single.Controls {
  public class Utils {
  
    /// <summary>
    /// Private constructor, so the class only serves as a holder for static methods.
    /// </summary>
    private Utils(){}

    public static bool SaveConfiguration(TMtxComponent control) { 
      bool res = false;
      SaveFileDialog sdlg = new SaveFileDialog();
      sdlg.Filter = "Config files (*.cfg)|*.cfg|All files (*.*)|*.*";              
      if (sdlg.ShowDialog() == DialogResult.OK) {
        control.SaveTemplateToFile(sdlg.FileName);
        if (sdlg.FilterIndex == 1)
          Path.ChangeExtension(sdlg.FileName,"cfg");
        res=true;
      }
      return res;
    }    

    public static bool LoadConfiguration(TMtxComponent control) { 
      bool res = false;
      OpenFileDialog odlg = new OpenFileDialog();
      odlg.Filter = "Config files (*.cfg)|*.cfg|All files (*.*)|*.*";              
      if (odlg.ShowDialog() == DialogResult.OK) { 
        // A chosen name that does not exist raises IOException instead of returning false.
        if (File.Exists(odlg.FileName)) {
          control.LoadTemplateFromFile(odlg.FileName);
          res=true;
        } else { 
          throw new IOException("File does not exist!");
        }
      }
      return res;
    }

    public static bool LoadTemplate(TMtxComponent control) { 
      bool res = false;
      control.BlockAssign=true;      
      res = LoadConfiguration(control);
      control.BlockAssign=false;
      return res;
    }
    
    public static bool SaveTemplate(TMtxComponent control) { 
      bool res = false;
      control.BlockAssign=true;      
      res = SaveConfiguration(control);
      control.BlockAssign=false;
      return res;
    }
  }
}
