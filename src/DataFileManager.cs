/*
 * Saves the main window's condition list as JSON text in whatToLookFor.bin beside the executable,
 * and loads it back. Both methods reach the list through Application.Current.MainWindow. A failure
 * shows an error window instead of throwing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
namespace Website_Finder {public static class DataFileManager {
public static void SaveWhatToLookFor ()
{string FileName =AppDomain.CurrentDomain.BaseDirectory + "whatToLookFor.bin";
MainWindow w = Application.Current.MainWindow as MainWindow;
try
{File.WriteAllText (FileName,JsonConvert.SerializeObject (w.ConditionsToCheckFor));
}catch (Exception)
{new Website_Finder.ShowErrors (new List <string > {"Sorry can't save what to search for"});}}    public static void LoadWhatToLookFor ()
{string FileName =AppDomain.CurrentDomain.BaseDirectory + "whatToLookFor.bin";
MainWindow w = Application.Current.MainWindow as MainWindow;
// If no file exists, the current condition list is left untouched.
if (File.Exists (FileName))
{try
{w.ConditionsToCheckFor = JsonConvert.DeserializeObject <List <ConditionToCheckFor >>  (File.ReadAllText  (FileName));}
catch (Exception)
{new Website_Finder.ShowErrors (new List <string > {"Sorry can't load what to search for"});}
}}
}
}
