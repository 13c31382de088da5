/*
 * Keeps four groups of theme colours (Ribbon, Wizard, ExplorerBar and NavigationBar) and moves
 * them between the custom resource dictionaries and a text file. Each group is a set of parallel
 * lists of resource keys, names and values that share one index. SetupCustomDictionaryInformation
 * must run first, so that the name lists and the four dictionaries in CustomResourceDictionaryList
 * exist. SetupCustomDictionaryFromTextFile puts saved brushes into the value lists and the
 * matching dictionaries, and GetValuesFromCustomDictionary then fills only the slots that are
 * still null. SaveCustomDictionaryToTextFile writes every slot back, and the brush helpers turn
 * each value to and from one text field, so writer and reader must change together.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using CoreMainForm;
using CoreInfo;
using CoreTableModel;
using CoreFormModel;
using CoreCommonTypes;

using CoreConversionManager;
using CoreWarningManager;
using CoreSharedResources;
using CoreBotManager;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : CoreMain.MainCore
    {
        public partial class CThemeManager
        {
            /// <summary>
            /// Fills the cached value lists from the custom dictionaries and the dictionaries that
            /// GetAllResourceDictionaries collects from them. The group comes from the name of the
            /// key's assembly module: "Ribbon", "Explorer", "Navigation" or "Wizard". Keys from
            /// other modules are ignored.
            /// </summary>
            private void GetValuesFromCustomDictionary()
            {
                for (int p = 0; p < CustomResourceDictionaryList.Count; p++)
                {
                    ResourceDictionary dict = CustomResourceDictionaryList[p];

                    // Each custom dictionary gets a new list. If a dictionary is reached from two
                    // custom dictionaries, it is scanned twice, but the null-slot check below
                    // stops the second scan from overwriting a value.
                    List<ResourceDictionary> dictionaries = new List<ResourceDictionary>();
                    GetAllResourceDictionaries(dict, dictionaries);

                    for (int i = 0; i < dictionaries.Count; i++)
                    {
                        ResourceDictionary dic = dictionaries[i];

                        // Dictionary keys that are not ResourceKey are skipped.
                        var enumerator = dic.Keys.GetEnumerator();
                        enumerator.Reset();
                        while (enumerator.MoveNext())
                        {
                            if (enumerator.Current is ResourceKey)
                            {
                                object val;
                                ResourceKey k = enumerator.Current as ResourceKey;

                                // This is the same key seen as a ComponentResourceKey. Its
                                // ResourceId supplies the name that is matched against the group's
                                // key list below.
                                ComponentResourceKey kk = enumerator.Current as ComponentResourceKey;

                                List<object> relateValues = null;
                                List<ResourceKey> relateResourceKey = null;

                                // The module file name is tested with Contains, and the groups are
                                // tried in this order. A module name holding both "Ribbon" and
                                // "Wizard" would therefore go to the Ribbon lists.
                                if (k.Assembly.ManifestModule.Name.Contains("Ribbon"))
                                {
                                    relateValues = ResourceKeyRibbonValues;
                                    relateResourceKey = ResourceKeysRibbon;
                                }
                                else if (k.Assembly.ManifestModule.Name.Contains("Explorer"))
                                {
                                    relateValues = ResourceKeyExplorerBarValues;
                                    relateResourceKey = ResourceKeysExplorerBar;
                                }
                                else if (k.Assembly.ManifestModule.Name.Contains("Navigation"))
                                {
                                    relateValues = ResourceKeyNavigationBarValues;
                                    relateResourceKey = ResourceKeysNavigationBar;
                                }
                                else if (k.Assembly.ManifestModule.Name.Contains("Wizard"))
                                {
                                    relateValues = ResourceKeyWizardValues;
                                    relateResourceKey = ResourceKeysWizard;
                                }

                                // Both stay null when no group word matched, which is how keys
                                // from other modules are skipped.
                                if (relateValues != null && relateResourceKey != null)
                                {
                                    string resName = kk.ResourceId.ToString();
                                    // A name not listed in the group's key list is ignored.
                                    ResourceKey resKey = GetResourceKey(resName, relateResourceKey);

                                    if (resKey != null)
                                    {
                                        // The key's position in the group's key list is also its
                                        // slot in the value list, because both lists are built in
                                        // step with one entry per key.
                                        int ind = relateResourceKey.IndexOf(resKey);
                                        // Only empty slots are filled. The first dictionary in
                                        // list order wins, and values already set, such as those
                                        // read from the theme file, are kept.
                                        if (relateValues[ind] == null)
                                        {
                                            // The value is read from the dictionary being scanned,
                                            // using the original key k. It does not come from the
                                            // top-level custom dictionary.
                                            val = dic[k];
                                            relateValues[ind] = val;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Overwrites the theme file with one line per known key: group¤name¤brush text. The
            /// file is Latin-1, the same encoding the reader uses.
            /// </summary>
            public void SaveCustomDictionaryToTextFile()
            {

                // Passing false truncates the old file, so every save rewrites the whole key set.
                // Latin-1 can hold the '¤' separator, so the separator survives the write and the
                // read.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(WinSkattMain.instance.ApplicationPath + @"\Resources\Textfiles\ThemeVariables.txt", false, System.Text.Encoding.GetEncoding("ISO-8859-1"));
                List<List<ResourceKey>> allResList = new List<List<ResourceKey>>();
                List<List<string>> allResNames = new List<List<string>>();
                List<List<object>> allResValues = new List<List<object>>();

                // The order of adding sets p below: 0 Ribbon, 1 Wizard, 2 ExplorerBar, 3
                // NavigationBar. The reader uses the same numbers to index
                // CustomResourceDictionaryList, so that list must follow this order.
                allResList.Add(ResourceKeysRibbon);
                allResNames.Add(ResourceKeyRibbonNames);
                allResValues.Add(ResourceKeyRibbonValues);

                allResList.Add(ResourceKeysWizard);
                allResNames.Add(ResourceKeyWizardNames);
                allResValues.Add(ResourceKeyWizardValues);

                allResList.Add(ResourceKeysExplorerBar);
                allResNames.Add(ResourceKeyExplorerBarNames);
                allResValues.Add(ResourceKeyExplorerBarValues);

                allResList.Add(ResourceKeysNavigationBar);
                allResNames.Add(ResourceKeyNavigationBarNames);
                allResValues.Add(ResourceKeyNavigationBarValues);

                for (int p = 0; p < allResList.Count; p++)
                {
                    List<ResourceKey> resKeyList = allResList[p] as List<ResourceKey>;
                    List<string> resNameList = allResNames[p] as List<string>;
                    List<object> resValueList = allResValues[p] as List<object>;
                    // The key, name and value lists of a group are read by the same index, so all
                    // three must stay the same length and order.
                    for (int i = 0; i < resKeyList.Count; i++)
                    {
                        ResourceKey resKey = resKeyList[i];
                        string resName = resNameList[i];
                        object resValue = resValueList[i];

                        string identifier = "";
                        // These group names are the exact strings that
                        // SetupCustomDictionaryFromTextFile compares against the first field.
                        // Renaming one side alone makes every line of that group unreadable.
                        if (p == 0)
                        {
                            identifier = "Ribbon";
                        }
                        else if (p == 1)
                        {
                            identifier = "Wizard";
                        }
                        else if (p == 2)
                        {
                            identifier = "ExplorerBar";
                        }
                        else if (p == 3)
                        {
                            identifier = "NavigationBar";
                        }

                        // An unset value gives an empty third field, which reads back as null.
                        string txt = identifier + "¤" + resName + "¤" + BrushToString(resValue);
                        // A written line looks like "Wizard¤name¤SolidColorBrush-0@0@255@255",
                        // that is, group, resource name and brush text.
                        sw.WriteLine(txt);
                    }
                }

                // Only the outer lists are emptied. The group key, name and value lists they
                // pointed to are left intact for later use.
                allResList.Clear();
                allResNames.Clear();
                allResValues.Clear();

                // Closing flushes the buffered lines. Before this point, the file on disk may hold
                // only part of the output.
                sw.Close();
            }
            /// <summary>
            /// Loads saved colours into the value lists and the custom dictionaries. Lines with an
            /// unknown group or key name are skipped.
            /// </summary>
            public void SetupCustomDictionaryFromTextFile()
            {
                System.IO.TextReader tr = null;
                try
                {
                    tr = new System.IO.StreamReader(WinSkattMain.instance.ApplicationPath + @"\Resources\Textfiles\ThemeVariables.txt", System.Text.Encoding.GetEncoding("ISO-8859-1"));
                }
                catch
                {
                    tr = null;
                }
                // A missing or unreadable file leaves the current theme values unchanged.
                if (tr == null)
                {
                    //The user hasn't save any themes yet
                    return;
                }
                // ReadLine returns null at the end of the file, which ends the loop. An empty file
                // changes nothing.
                string text = tr.ReadLine();
                while (text != null)
                {
                    // Each line needs at least three '¤' fields, or the indexing below throws.
                    string[] token = text.Split('¤');
                    string context = token[0];
                    string resourceKey = token[1];
                    // An empty third field gives null here, and the null is still stored below. A
                    // saved unset value therefore clears that slot.
                    object themeSolid = StringToBrush(token[2]);

                    ResourceKey relKey = null;
                    int relType = -1;

                    // relType records which custom dictionary to update, using the same 0 to 3
                    // numbering as the save order. A line whose group or name is unknown leaves it
                    // at -1.
                    if (context == "Ribbon")
                    {
                        if (ResourceKeyRibbonNames.Contains(resourceKey))
                        {
                            // IndexOf finds the first match, so if a name appeared twice in the
                            // list, only its first slot would be read from the file.
                            int ind = ResourceKeyRibbonNames.IndexOf(resourceKey);
                            relKey = ResourceKeysRibbon[ind];
                            relType = 0;

                            // Once a slot is non-null, GetValuesFromCustomDictionary leaves it
                            // alone, so values from the file win over dictionary contents.
                            ResourceKeyRibbonValues[ind] = themeSolid;
                        }
                    }
                    if (context == "Wizard")
                    {
                        if (ResourceKeyWizardNames.Contains(resourceKey))
                        {
                            int ind = ResourceKeyWizardNames.IndexOf(resourceKey);
                            relKey = ResourceKeysWizard[ind];
                            relType = 1;

                            ResourceKeyWizardValues[ind] = themeSolid;
                        }
                    }
                    if (context == "ExplorerBar")
                    {
                        if (ResourceKeyExplorerBarNames.Contains(resourceKey))
                        {
                            int ind = ResourceKeyExplorerBarNames.IndexOf(resourceKey);
                            relKey = ResourceKeysExplorerBar[ind];
                            relType = 2;

                            ResourceKeyExplorerBarValues[ind] = themeSolid;
                        }
                    }
                    if (context == "NavigationBar")
                    {
                        if (ResourceKeyNavigationBarNames.Contains(resourceKey))
                        {
                            int ind = ResourceKeyNavigationBarNames.IndexOf(resourceKey);
                            relKey = ResourceKeysNavigationBar[ind];
                            relType = 3;

                            ResourceKeyNavigationBarValues[ind] = themeSolid;
                        }
                    }

                    // Remove comes before Add because ResourceDictionary.Add throws when the key
                    // is already present.
                    if (relType != -1)
                    {
                        CustomResourceDictionaryList[relType].Remove(relKey);
                        CustomResourceDictionaryList[relType].Add(relKey, themeSolid);
                    }

                    text = tr.ReadLine();
                }
                tr.Close();
            }
            /// <summary>
            /// Reads the format BrushToString writes. Fields are separated by '-'. Gradient stops
            /// are "colour#offset" joined by '&amp;', and colours are "R@G@B@A". Example:
            /// "SolidColorBrush-255@0@0@255" is opaque red. An unknown brush type gives null.
            /// </summary>
            private object StringToBrush(string str)
            {
                // Negative numbers survive the '-' split. For example,
                // "LinearGradientBrush--0.5-0-1-1-1-stops" gives the fields "LinearGradientBrush",
                // "-0.5", "0", "1", "1", "1", "stops".
                string[] token = SplitBrushFields(str);
                if (token[0] == "SolidColorBrush")
                {
                    System.Windows.Media.SolidColorBrush solid = new System.Windows.Media.SolidColorBrush();
                    solid.Color = StringToColor(token[1]);
                    return solid;
                }
                if (token[0] == "LinearGradientBrush")
                {
                    System.Windows.Media.LinearGradientBrush linear = new System.Windows.Media.LinearGradientBrush();

                    // Doubles are parsed with the current culture, as BrushToString writes them,
                    // so the file round-trips only under the same decimal separator.
                    double sPX = double.Parse(token[1]);
                    double sPY = double.Parse(token[2]);
                    double ePX = double.Parse(token[3]);
                    double ePY = double.Parse(token[4]);
                    double opac = double.Parse(token[5]);
                    linear.StartPoint = new System.Windows.Point(sPX, sPY);
                    linear.EndPoint = new System.Windows.Point(ePX, ePY);
                    linear.Opacity = opac;

                    // Field 6 holds the stops. For example, "255@0@0@255#0&0@0@255@255#1" gives
                    // red at offset 0 and blue at offset 1.
                    string cols = token[6];
                    string[] colsToken = cols.Split('&');
                    for (int i = 0; i < colsToken.Length; i++)
                    {
                        // colTok[0] is the colour and colTok[1] is the offset.
                        string[] colTok = colsToken[i].Split('#');

                        System.Windows.Media.GradientStop grad = new System.Windows.Media.GradientStop();

                        System.Windows.Media.Color color = StringToColor(colTok[0]);
                        double offset = double.Parse(colTok[1]);

                        grad.Color = color;
                        grad.Offset = offset;

                        // Stops are added in file order, which is the order BrushToString wrote
                        // them.
                        linear.GradientStops.Add(grad);
                    }

                    return linear;
                }
                if (token[0] == "RadialGradientBrush")
                {
                    System.Windows.Media.RadialGradientBrush radial = new System.Windows.Media.RadialGradientBrush();

                    // The radial field order is origin X, origin Y, opacity, radius X, radius Y.
                    // It must match BrushToString.
                    double gOx = double.Parse(token[1]);
                    double gOy = double.Parse(token[2]);
                    double opac = double.Parse(token[3]);
                    double rX = double.Parse(token[4]);
                    double rY = double.Parse(token[5]);

                    radial.GradientOrigin = new System.Windows.Point(gOx, gOy);
                    radial.Opacity = opac;
                    radial.RadiusX = rX;
                    radial.RadiusY = rY;

                    // The stops use the same "colour#offset" list format as the linear brush.
                    string cols = token[6];
                    string[] colsToken = cols.Split('&');
                    for (int i = 0; i < colsToken.Length; i++)
                    {
                        string[] colTok = colsToken[i].Split('#');

                        System.Windows.Media.GradientStop grad = new System.Windows.Media.GradientStop();

                        System.Windows.Media.Color color = StringToColor(colTok[0]);
                        double offset = double.Parse(colTok[1]);

                        grad.Color = color;
                        grad.Offset = offset;

                        radial.GradientStops.Add(grad);
                    }
                    return radial;
                }
                // This covers unknown type names, including the empty field written for null,
                // which yields a single empty token.
                return null;
            }
            /// <summary>
            /// Null and brush types other than these three become "", which StringToBrush turns
            /// back into null.
            /// </summary>
            private string BrushToString(object brush)
            {
                if (brush == null)
                {
                    return "";
                }
                if (brush is System.Windows.Media.LinearGradientBrush)
                {
                    System.Windows.Media.LinearGradientBrush lin = brush as System.Windows.Media.LinearGradientBrush;
                    // The layout is type, start X, start Y, end X, end Y, opacity, then the stops:
                    // six '-' separated fields before the stop list.
                    string str = "LinearGradientBrush-";

                    // A negative value writes its own '-' after the separator, such as "--0.5".
                    // SplitBrushFields joins it back onto the number.
                    str += lin.StartPoint.X.ToString() + "-";
                    str += lin.StartPoint.Y.ToString() + "-";
                    str += lin.EndPoint.X.ToString() + "-";
                    str += lin.EndPoint.Y.ToString() + "-";
                    str += lin.Opacity.ToString() + "-";

                    for (int i = 0; i < lin.GradientStops.Count; i++)
                    {
                        str += ColorToString(lin.GradientStops[i].Color);
                        str += "#";
                        // The offset goes through the current culture's ToString, like the other
                        // doubles, and StringToBrush parses it back with double.Parse.
                        str += lin.GradientStops[i].Offset;

                        // '&' goes only between stops, so the list has no trailing separator.
                        if (i != lin.GradientStops.Count - 1)
                        {
                            str += "&";
                        }
                    }

                    return str;
                }
                if (brush is System.Windows.Media.RadialGradientBrush)
                {
                    System.Windows.Media.RadialGradientBrush rad = brush as System.Windows.Media.RadialGradientBrush;
                    string str = "RadialGradientBrush-";

                    // Only these five values and the stops are written. Other brush properties,
                    // such as Center or a transform, are not saved and come back at the defaults
                    // of a new brush.
                    str += rad.GradientOrigin.X.ToString() + "-";
                    str += rad.GradientOrigin.Y.ToString() + "-";
                    str += rad.Opacity.ToString() + "-";
                    str += rad.RadiusX.ToString() + "-";
                    str += rad.RadiusY.ToString() + "-";

                    for (int i = 0; i < rad.GradientStops.Count; i++)
                    {
                        str += ColorToString(rad.GradientStops[i].Color);
                        str += "#";
                        str += rad.GradientStops[i].Offset;

                        if (i != rad.GradientStops.Count - 1)
                        {
                            str += "&";
                        }
                    }

                    return str;
                }
                if (brush is System.Windows.Media.SolidColorBrush)
                {
                    System.Windows.Media.SolidColorBrush solid = brush as System.Windows.Media.SolidColorBrush;
                    // Only the colour is written, so a solid brush's Opacity reads back as the
                    // default of a new brush.
                    return "SolidColorBrush-" + ColorToString(solid.Color);
                }
                // Any other brush type is written as an empty field.
                return "";
            }
            /// <summary>
            /// Splits on '-' and joins a minus sign that follows a separator to the next field.
            /// </summary>
            private static string[] SplitBrushFields(string str)
            {
                // "a--1-b" splits into "a", "", "1", "b". The empty part marks a minus sign,
                // giving the fields "a", "-1", "b".
                string[] parts = str.Split('-');
                List<string> fields = new List<string>();
                string sign = "";
                for (int i = 0; i < parts.Length; i++)
                {
                    // The last part is never treated as a sign marker. A string ending in '-'
                    // keeps a trailing empty field, and "" yields one empty field.
                    if (parts[i].Length == 0 && i < parts.Length - 1)
                    {
                        sign = "-";
                        continue;
                    }
                    // The pending sign is applied to this part and then reset, so it affects only
                    // the single following field.
                    fields.Add(sign + parts[i]);
                    sign = "";
                }
                return fields.ToArray();
            }
            private string ColorToString(System.Windows.Media.Color color)
            {
                // Channel order R, G, B, A must match StringToColor. Each channel is a byte from 0
                // to 255.
                return color.R.ToString() + "@" + color.G.ToString() + "@" + color.B.ToString() + "@" + color.A.ToString();
            }
            private System.Windows.Media.Color StringToColor(string str)
            {
                // The string needs four byte values in R, G, B, A order. For example,
                // "255@128@0@255" gives opaque orange. Byte.Parse rejects values above 255.
                string[] token = str.Split('@');
                System.Windows.Media.Color c = new System.Windows.Media.Color();
                c.R = Byte.Parse(token[0]);
                c.G = Byte.Parse(token[1]);
                c.B = Byte.Parse(token[2]);
                c.A = Byte.Parse(token[3]);
                return c;
            }
            public void SetTheme(System.Windows.DependencyObject target)
            {
                // CurrentTheme must be a valid index into AvailableThemes.
                ActiproSoftware.Windows.Themes.ThemeManager.SetTheme(target, AvailableThemes[CurrentTheme]);
            }
        }
    }
}
