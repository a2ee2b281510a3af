/*
 * Static helpers that ask the user for a file and save a component's template to it or load one
 * from it. Each returns true only when a file was written or read, and false when the user
 * cancels. The Template variants set BlockAssign on the component for the duration of the save or
 * load.
 */
using System.IO;
using System.Windows.Forms;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Signal
{
	public class MtxDialogs
	{
		public static bool SaveTemplate( TMtxComponent Component )
		{
			Component.BlockAssign = true;
			bool result = SaveConfiguration( Component );
			Component.BlockAssign = false;
			return result;
		}

		public static bool SaveConfiguration( TMtxComponent Component )
		{
			bool result = false;
			using ( SaveFileDialog saveFileDialog = new SaveFileDialog() )
			{
				saveFileDialog.Filter = "Config files (*.cfg)|*.cfg|All files (*.*)|*.*";
				if ( saveFileDialog.ShowDialog() != DialogResult.OK )
				{
					return result;
				}

				// FilterIndex is 1-based, so 1 is the "*.cfg" filter; the extension is forced, so
				// "data" and "data.txt" both become "data.cfg".
				if ( saveFileDialog.FilterIndex == 1 )
				{
					saveFileDialog.FileName = Path.ChangeExtension( saveFileDialog.FileName, ".cfg" );
				}
				Component.SaveTemplateToFile( saveFileDialog.FileName );
				result = true;
			}
			return result;
		}

		public static bool LoadTemplate( TMtxComponent Component )
		{
			Component.BlockAssign = true;
			bool result = LoadConfiguration( Component );
			Component.BlockAssign = false;
			return result;
		}

		public static bool LoadConfiguration( TMtxComponent Component )
		{
			bool result = false;
			using ( OpenFileDialog openFileDialog = new OpenFileDialog() )
			{
				openFileDialog.Filter = "Config files (*.cfg)|*.cfg|All files (*.*)|*.*";
				if ( openFileDialog.ShowDialog() != DialogResult.OK )
				{
					return result;
				}

				// For a chosen path that does not exist, Math387.ERaise is called and result stays
				// false.
				if ( File.Exists( openFileDialog.FileName ) )
				{
					Component.LoadTemplateFromFile( openFileDialog.FileName );
					result = true;
				}
				else
				{
					Math387.ERaise( "File not found!" );
				}
			}
			return result;
		}
	}
}
