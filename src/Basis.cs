/*
 * Static helpers shared by the windows and models: string cleanup and HTML escaping, path and
 * file-name splitting, size and number formatting, WPF message boxes, typed read and write
 * wrappers for values under HKEY_CURRENT_USER, and a decoder from a bit mask to short tags. Each
 * registry method opens the key named by root inside a using block. A missing key or value gives a
 * neutral default (empty string, 0 or false). An exception is reported through ErrorMsg and then
 * the same default is returned. The path helpers split only on backslashes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace DB_ABT 
{
    public class Basis
    {

/// <summary>
/// Removes each listed character in a separate pass, so "a:b" becomes "ab"; the set is wider than
/// the one CheckDateinamen rejects, adding ; , = + and brackets.
/// </summary>
public static string DeleteBadFilenameChars(string input)
{
  string e = input.Replace(";", "");
  e = e.Replace(":", "");
  e = e.Replace(",", "");
  e = e.Replace("=", "");
  e = e.Replace("+", "");
  e = e.Replace("<", "");
  e = e.Replace(">", "");
  e = e.Replace("|", "");
  e = e.Replace("\"", "");
  e = e.Replace("/", "");
  e = e.Replace("\\", "");
  e = e.Replace("[", "");
  e = e.Replace("]", "");
  e = e.Replace("{", "");
  e = e.Replace("}", "");
  e = e.Replace("*", "");
  e = e.Replace("?", "");
  return e;
}

/// <summary>
/// Turns German umlauts, ß and angle brackets into numeric HTML character references, e.g. "Größe"
/// becomes "Gr&amp;#246;&amp;#223;e"; null yields an empty string instead of throwing.
/// </summary>
public static string UML(string input)
{
if (input==null)
    return "";
  
  string e = input.Replace("ä", "&#228;");
  e = e.Replace("Ä", "&#196;");
  e = e.Replace("ö", "&#246;");
  e = e.Replace("Ö", "&#214;");
  e = e.Replace("ü", "&#252;");
  e = e.Replace("Ü", "&#220;");
  e = e.Replace("ß", "&#223;");
  e = e.Replace(">", "&#62;");
  e = e.Replace("<", "&#60;");
  return e;
}

/// <summary>
/// Takes the first command-line argument, which holds the program file, and keeps everything up to
/// and including its last backslash; with no backslash pos is -1, the substring is empty and the
/// result is just "\".
/// </summary>
public static string getProgPath()
{
  string[] commandLineArgs = Environment.GetCommandLineArgs();
  string progFile = commandLineArgs[0];
  int pos = progFile.LastIndexOf("\\");
  string path = progFile.Substring(0, pos + 1);
  if (!path.EndsWith("\\"))
    path += "\\";
  return path;
}

    /// <summary>
    /// Builds the current local date as day.month.year with no leading zeros, so single-digit days
    /// and months take one character.
    /// </summary>
    public static string getDatum()
    {
        return "" + DateTime.Now.Day + "." + DateTime.Now.Month + "." + DateTime.Now.Year;
    }


/// <summary>
/// Returns the pressed button so the caller can tell Cancel apart from No.
/// </summary>
public static MessageBoxResult readYesNoCancel(string message, string title)
{
  return MessageBox.Show(message, title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
}

public static bool readYesNo(string message, string title)
{
  return MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
}

/// <summary>
/// CreateDirectory also creates every missing parent folder and succeeds when the folder already
/// exists; any exception becomes false.
/// </summary>
public static bool anlegenPfade(string path)
{
  try
  {
    Directory.CreateDirectory(path);
    return true;
  }
  catch
  {
    return false;
  }
}

public static void Message(string text, string title)
{
  MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
}

public static void ErrorMsg(string text, string title)
{
  MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Hand);
}

/// <summary>
/// Inserts thousands commas from the right: for 1234567 the length is 7, the insert at 4 gives
/// "1234,567" and the insert at 1 gives "1,234,567"; each later insert lies left of the earlier
/// ones, so the precomputed length stays valid. At most three commas are added.
/// </summary>
public static string Long_Str_Komma(long number)
{
  int length = number.ToString().Length;
  string s = number.ToString();
  if (number >= 1000L)
    s = s.Insert(length - 3, ",");
  if (number >= 1000000L)
    s = s.Insert(length - 6, ",");
  if (number >= 1000000000L)
    s = s.Insert(length - 9, ",");
  return s;
}

/// <summary>
/// Picks the unit by staying below 1000 in it: 512 gives "512 Bytes", 1536 gives kb 1.5 and "1.5
/// KB", 5242880 gives mb 5 and "5 MB" because "#.#" drops a zero fraction. Units divide by 1024
/// while the thresholds compare with 1000.
/// </summary>
public static string Best_KB(long size)
{
  double kb = size / 1024.0;
  if (size < 1000L)
    return size.ToString() + " Bytes";
  if (kb < 1000.0)
    return kb.ToString("#.#") + " KB";
  double mb = kb / 1024.0;
  if (mb < 1000.0)
    return mb.ToString("#.#") + " MB";
  return (mb / 1024.0).ToString("#.##") + " GB";
}

/// <summary>
/// Returns false for an empty name or when any of the nine characters below occurs anywhere; the
/// loop keeps scanning after a hit, but flag can never turn true again.
/// </summary>
public static bool CheckDateinamen(string filename)
{
  if (filename.Length == 0)
    return false;
  bool flag = true;
  for (int startIndex = 0; startIndex < filename.Length; ++startIndex)
  {
    switch (filename.Substring(startIndex, 1))
    {
      case "\"":
        flag = false;
        break;
      case "*":
        flag = false;
        break;
      case ":":
        flag = false;
        break;
      case "<":
        flag = false;
        break;
      case ">":
        flag = false;
        break;
      case "?":
        flag = false;
        break;
      case "\\":
        flag = false;
        break;
      case "|":
        flag = false;
        break;
      case "/":
        flag = false;
        break;
    }
  }
  return flag;
}

/// <summary>
/// The path part keeps its trailing backslash so path + filename rebuilds the input; without a
/// backslash the whole input is the file name and path is empty.
/// </summary>
public static void splitFilename(string pathFilename, out string path, out string filename)
{
  int pos = pathFilename.LastIndexOf("\\");
  if (pos >= 0)
  {
    path = pathFilename.Substring(0, pos + 1);
    filename = pathFilename.Substring(pos + 1);
  }
  else
  {
    filename = pathFilename;
    path = "";
  }
}

/// <summary>
/// Shortens a path for display to its first three characters, an ellipsis and the last folder:
/// "C:\Data\Sub\Leaf\" loses its trailing backslash, splits into four parts and becomes
/// "C:\...Leaf". Paths of at most three characters come back unchanged, and two-part paths like
/// "C:\Data\" come back without the trailing backslash.
/// </summary>
public static string HeaderFolder(string path)
{
  if (path.Length <= 3)
    return path;
  if (path.EndsWith("\\"))
    path = path.Substring(0, path.Length - 1);
  if (path.LastIndexOf("\\") < 0)
    return path;
  string[] separator = new string[1] { "\\" };
  string[] folders = path.Split(separator, StringSplitOptions.None);
  if (folders.Length <= 2)
    return path;
  return path.Substring(0, 3) + "..." + path.Substring(path.LastIndexOf("\\") + 1);
}

/// <summary>
/// Returns the last folder name after dropping one trailing backslash, so "C:\Data\Sub\" gives
/// "Sub"; a drive root such as "C:\" is returned as it is because of the length check.
/// </summary>
public static string getLastFolder(string path)
{
  if (path.Length <= 3)
    return path;
  if (path.EndsWith("\\"))
    path = path.Substring(0, path.Length - 1);
  if (path.LastIndexOf("\\") >= 0)
    return path.Substring(path.LastIndexOf("\\") + 1);
  return path;
}

/// <summary>
/// Same split as splitFilename but returns only the directory part with its trailing backslash, or
/// an empty string.
/// </summary>
public static string getPath(string filename)
{
  int pos = filename.LastIndexOf("\\");
  if (pos >= 0)
    return filename.Substring(0, pos + 1);
  return "";
}

public static string getFilename(string sPathFilename)
{
  int pos = sPathFilename.LastIndexOf('\\');
  if (pos >= 0)
    return sPathFilename.Substring(pos + 1);
  return sPathFilename;
}

/// <summary>
/// OpenSubKey with one argument opens the key read-only; the value's text form is returned, and a
/// missing key or value gives an empty string.
/// </summary>
public static string ReadRegString(string root, string KeyName)
{
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(root))
    {
      return registryKey != null ? (registryKey.GetValue(KeyName) != null ? registryKey.GetValue(KeyName).ToString() : "") : "";
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Writing registry " + KeyName.ToUpper());
    return "";
  }
}

/// <summary>
/// Parses the value's text as an unsigned 64-bit number and casts it to long, so a QWORD written by
/// WriteRegULong reads back here; text that does not parse lands in the catch and yields 0.
/// </summary>
public static long ReadRegLong(string root, string KeyName)
{
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(root))
    {
      if (registryKey == null)
        return 0L;
      long num;
      if (registryKey.GetValue(KeyName) != null)
      {
        string s = registryKey.GetValue(KeyName).ToString();
        num = (long) Convert.ToUInt64(s);
      }
      else
        num = 0L;
      return num;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Reading registry long" + KeyName.ToUpper());
    return 0;
  }
}

/// <summary>
/// Goes through the value's text, so both a DWORD and a numeric string are accepted; a number
/// outside the int range throws, is reported and yields 0.
/// </summary>
public static int ReadRegInt(string root, string KeyName)
{
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(root))
    {
      if (registryKey == null)
        return 0;
      int num;
      if (registryKey.GetValue(KeyName) != null)
      {
        string s = registryKey.GetValue(KeyName).ToString();
        num = Convert.ToInt32(s);
      }
      else
        num = 0;
      return num;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Reading registry int" + KeyName.ToUpper());
    return 0;
  }
}

public static ulong ReadRegULong(string root, string KeyName)
{
  ulong num = 0;
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(root))
    {
      if (registryKey == null)
        return 0;
      if (registryKey.GetValue(KeyName) != null)
      {
        string s = registryKey.GetValue(KeyName).ToString();
        num = Convert.ToUInt64(s);
      }
      else
        num = 0UL;
      return num;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Reading registry double" + KeyName.ToUpper());
    return 0;
  }
}

/// <summary>
/// Converts the stored text with the current culture, the same culture WriteRegDouble uses when it
/// stores the number as a string.
/// </summary>
public static double ReadRegDouble(string root, string KeyName)
{
  double num = 0.0;
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(root))
    {
      if (registryKey == null)
        return 0.0;
      if (registryKey.GetValue(KeyName) != null)
      {
        string s = registryKey.GetValue(KeyName).ToString();
        num = Convert.ToDouble(s);
      }
      else
        num = 0.0;
      return num;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Reading registry double" + KeyName.ToUpper());
    return 0.0;
  }
}

/// <summary>
/// CreateSubKey opens the key writable and creates any missing part of root, so writing does not
/// depend on an earlier read; each writer returns true only after SetValue succeeded.
/// </summary>
public static bool WriteRegString(string root, string KeyName, string Value)
{
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(root))
    {
      if (registryKey == null)
        return false;
      registryKey.SetValue(KeyName, Value, RegistryValueKind.String);
      return true;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Writing registry string" + KeyName.ToUpper());
    return false;
  }
}

/// <summary>
/// Stored as a QWORD, which ReadRegULong and ReadRegLong read back through its text form.
/// </summary>
public static bool WriteRegULong(string root, string KeyName, ulong Value)
{
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(root))
    {
      if (registryKey == null)
        return false;
      registryKey.SetValue(KeyName, Value, RegistryValueKind.QWord);
      return true;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Writing registry long" + KeyName.ToUpper());
    return false;
  }
}

public static bool WriteRegInt(string root, string KeyName, int Value)
{
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(root))
    {
      if (registryKey == null)
        return false;
      registryKey.SetValue(KeyName, Value, RegistryValueKind.DWord);
      return true;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Writing registry int" + KeyName.ToUpper());
    return false;
  }
}

public static bool WriteRegDouble(string root, string KeyName, double Value)
{
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(root))
    {
      if (registryKey == null)
        return false;
      registryKey.SetValue(KeyName, Value.ToString(), RegistryValueKind.String);
      return true;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Writing registry double" + KeyName.ToUpper());
    return false;
  }
}

/// <summary>
/// Unboxes the raw value as int, so it works only for a DWORD such as WriteRegBool writes; any
/// other kind throws InvalidCastException, which is reported and yields false. Only 1 counts as
/// true.
/// </summary>
public static bool ReadRegBool(string root, string KeyName)
{
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(root))
    {
      if (registryKey == null)
        return false;
      bool flag;
      if (registryKey.GetValue(KeyName) != null)
      {
        int num = (int) registryKey.GetValue(KeyName);
        flag = num == 1;
      }
      else
        flag = false;
      return flag;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Reading registry bool" + KeyName.ToUpper());
    return false;
  }
}

/// <summary>
/// True is stored as DWORD 1 and false as 0, the encoding ReadRegBool expects.
/// </summary>
public static bool WriteRegBool(string root, string KeyName, bool Value)
{
  try
  {
    using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(root))
    {
      if (registryKey == null)
        return false;
      if (Value)
        registryKey.SetValue(KeyName, 1, RegistryValueKind.DWord);
      else
        registryKey.SetValue(KeyName, 0, RegistryValueKind.DWord);
      return true;
    }
  }
  catch (Exception ex)
  {
    Basis.ErrorMsg(ex.ToString(), "Writing registry bool" + KeyName.ToUpper());
    return false;
  }
}

/// <summary>
/// Accepts what int.TryParse with NumberStyles.Any and the invariant culture accepts, such as
/// surrounding whitespace, a sign or thousands separators, as long as the value fits in an int;
/// null gives false.
/// </summary>
public static bool IsNumeric(string sStr)
{
  int result;
  return int.TryParse(Convert.ToString(sStr), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out result);
}

/// <summary>
/// 0, 64 and 32 have fixed texts, and 64 and 32 match only as exact values. Otherwise bits 1 and 16
/// together give "Rb", or each alone gives "Rl" or "Rr"; bits 2 and 8 work the same way with "Böb",
/// "Böl" and "Bör"; bit 4 adds "S". For 21 (16+4+1) the result is "Rb S".
/// </summary>
public static string getUHP(int iValue)
{
  string str = "";
  if (iValue == 0)
  {
    str = "Kein Abzug";
  }
  else
  {
    if (iValue == 64)
      return "Warnung";
    if (iValue == 32)
      return "Abzug";
    string tags = "";
    if ((iValue & 17) == 17)
      tags = tags + " Rb";
    else
    {
      if ((iValue & 1) == 1)
        tags = tags + " Rl";
      if ((iValue & 16) == 16)
        tags = tags + " Rr";
    }
    if ((iValue & 10) == 10)
      tags = tags + " Böb";
    else
    {
      if ((iValue & 2) == 2)
        tags = tags + " Böl";
      if ((iValue & 8) == 8)
        tags = tags + " Bör";
    }
    if ((iValue & 4) == 4)
      tags = tags + " S";
    str = tags.Trim();
  }
  return str;
}
}
}
