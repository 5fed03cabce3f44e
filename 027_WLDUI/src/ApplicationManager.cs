/*
 * Loads plugin assemblies, either from an array of paths or from text files that list one assembly
 * path per line, and reports the folder of the running assembly. The static constructor stores
 * that folder in ApplicationExt.SettingsDirectory the first time the class is used. Each failed
 * load is logged and skipped, so one bad entry does not stop the remaining ones.
 */
using System;
using System.IO;
using System.Reflection;
using TALBERO.Data;
using TALBERO.Base;

namespace WLDUI
{
	public static class ApplicationManager
	{
		static ApplicationManager()
		{
			ApplicationExt.SettingsDirectory = StartupPath();
		}

		/// <summary>
		/// Each line is passed unchanged as an assembly path, blank lines included, and any load
		/// error for it is logged before reading continues.
		/// </summary>
		private static void LoadPluginsFromFileList(string listFilePath)
		{
			StreamReader sr = null;
			string fileName = null;

			try 
			{ 
				sr = new StreamReader(listFilePath);
				while ((fileName = sr.ReadLine()) != null)
				{
					try
					{
						AssemblyLoadManager.LoadAssemblyFromFile(fileName, false);
					}
					catch (Exception ex) 
					{
						Logger.WriteException(ex);
					}
				}
			}
			catch (Exception ex) 
			{
				Logger.WriteException(ex);
			}
			finally
			{
				// Closing in finally releases the list file even when opening succeeded but
				// reading threw.
				if (sr != null)
				{
					sr.Close();
				}
			}
		}

		public static void LoadPluginLibraries(string[] plugins)
		{
			if (plugins == null)
			{
				return;
			}
			try
			{
				foreach (string file in plugins)
				{
					try
					{
						AssemblyLoadManager.LoadAssemblyFromFile(file, false);
					}
					catch (Exception ex)
					{
						Logger.WriteException(ex);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteException(ex);
			}
		}

		/// <summary>
		/// Expects a non-null array; an unreadable list file is logged and the next list is still
		/// processed.
		/// </summary>
		public static void LoadPlugins(string[] pluginListFiles)
		{
			foreach (string pluginList in pluginListFiles)
			{
				LoadPluginsFromFileList(pluginList);
			}
		}

		/// <summary>
		/// Takes the directory part of the executing assembly's file location.
		/// </summary>
		public static string StartupPath()
		{
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			string path = myAssembly.Location;
			return Path.GetDirectoryName(path);
		}
	}
}
