using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
namespace Website_Finder
{public static class ExportAsCSV
{
/// <summary>
/// Writes the endless crawl results as ID,Domain rows with CRLF line ends; the domain isn't quoted,
/// so a comma in it would split the column.
/// </summary>
public static void ExportEndlessCrawlCrawlAsCSV(MainWindow MainWindow)
{try
{if (MainWindow.EndlessCrawlExpiredDomainsFound.Items.Count ==0)
{new ShowErrors (new List <string > {"There are no results to export"});
return ;}
string CsvData = "\"ID\",\"Domain\"\r\n";
foreach (MatchingDomain md in MainWindow.EndlessCrawlExpiredDomainsFound.Items)
{CsvData = CsvData + md.ID + "," + md.DomainName  + "\r\n";}
// Configure save file dialog box
Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
dialog.FileName = "Results"; // Default file name
dialog.DefaultExt = ".csv"; // Default file extension
// The pattern lacks the dot, so files ending in csv without an extension dot also match.
dialog.Filter = "Comma Separated Values (.csv)|*csv"; // Filter files by extension
// Show save file dialog box
bool? result = dialog.ShowDialog();
// Process save file dialog box results
if (result == true)
{// Save document
// Overwrites an existing file; a cancelled dialog writes nothing.
System.IO.File.WriteAllText(dialog.FileName, CsvData);
}
}catch(Exception)
{new ShowErrors (new List <string > {"Problem exporting results"});
}
}public static void ExportSearchQueryCrawlCrawlAsCSV(MainWindow MainWindow)
{try
{if (MainWindow.SearchQueryCrawlMatchingDomainsFound.Items.Count ==0)
{new ShowErrors (new List <string > {"There are no results to export"});
return ;}
string CsvData = "\"ID\",\"Domain\"\r\n";
foreach (MatchingDomain md in MainWindow.SearchQueryCrawlMatchingDomainsFound.Items)
{CsvData = CsvData + md.ID + "," + md.DomainName  + "\r\n";}
// Configure save file dialog box
Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
dialog.FileName = "Results"; // Default file name
dialog.DefaultExt = ".csv"; // Default file extension
dialog.Filter = "Comma Separated Values (.csv)|*csv"; // Filter files by extension
// Show save file dialog box
bool? result = dialog.ShowDialog();
// Process save file dialog box results
if (result == true)
{// Save document
System.IO.File.WriteAllText(dialog.FileName, CsvData);
}
}catch
{new ShowErrors (new List <string > {"Problem exporting results"});
}
}public static void ExportWebsiteListCrawlAsCSV(MainWindow MainWindow)
{try
{if (MainWindow.WebsiteListDomainsFound.Items.Count ==0)
{new ShowErrors (new List <string > {"There are no results to export"});
return ;}
string CsvData = "\"ID\",\"Domain\"\r\n";
foreach (MatchingDomain md in MainWindow.WebsiteListDomainsFound.Items)
{CsvData = CsvData + md.ID + "," + md.DomainName  + "\r\n";}
// Configure save file dialog box
Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
dialog.FileName = "Results"; // Default file name
dialog.DefaultExt = ".csv"; // Default file extension
dialog.Filter = "Comma Separated Values (.csv)|*csv"; // Filter files by extension
// Show save file dialog box
bool? result = dialog.ShowDialog();
// Process save file dialog box results
if (result == true)
{// Save document
System.IO.File.WriteAllText(dialog.FileName, CsvData);
}
}catch
{new ShowErrors (new List <string > {"Problem exporting results"});
}
}
}
}
