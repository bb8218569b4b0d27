/*
 * Keeps card print layouts in the current user's registry: a root key holds the name of the active
 * layout and a version string, and each layout is a subkey with card size, background, and
 * position, font, style and colour for six text fields. ReadRegistry first runs UpdateRegistry,
 * which writes defaults when nothing exists or moves old flat values into layout subkeys, and then
 * loads the active layout into the public fields. WriteRegistry saves those fields back to the
 * subkey named by Layout, and the layout methods add, switch or remove subkeys and then save or
 * reload.
 */
using System;
using System.Drawing;
using System.Reflection;
using Microsoft.Win32;

namespace QslPrint
{
    public class RegInfo
    {
        /// <summary>
        /// Full path including the hive name, as Registry.GetValue and SetValue need; the code that
        /// opens keys through Registry.CurrentUser spells out the same path without the hive.
        /// </summary>
        public readonly string RootPath = @"HKEY_CURRENT_USER\SOFTWARE\ZALMETRO\QslPrint";
        /// <summary>
        /// The six-element arrays are parallel: index 0 is the Call field, then Date, Time,
        /// Frequency, Mode and Note, matching the value names ReadRegistry and WriteRegistry pair
        /// with each index. ReadRegistry replaces these arrays with whatever the registry holds.
        /// </summary>
        public string[] FontNames = new string[ 6 ];
        public int[] X = new int[ 6 ];
        public int[] Y = new int[ 6 ];
        /// <summary>
        /// Sizes, styles and colours stay as the text stored in the registry, such as a size from
        /// float.ToString or a style name like Regular; nothing here converts them.
        /// </summary>
        public string[] FontSizes = new string[ 6 ];
        public string[] FontStyles = new string[ 6 ];
        public string[] Colors = new string[ 6 ];
        /// <summary>
        /// Name of the active layout, which is also the subkey under RootPath holding its values.
        /// </summary>
        public string Layout;
        /// <summary>
        /// Subkey names under RootPath as returned by ReadLayouts, or null if reading them failed.
        /// </summary>
        public string[] Layouts;
        public string Background;
        public int CardWidth;
        public int CardHeight;

        /// <summary>
        /// Writes a fresh setup: the root points at the Default layout and records the running
        /// assembly's version, and the Default subkey gets a 550 by 350 card, every field at left
        /// 130 with tops from 32 to 205, the system default font, Regular style and the same colour
        /// string for all six. Registry.SetValue creates missing keys, so this works when nothing
        /// exists yet.
        /// </summary>
        public void InitRegistry ()
        {
            string regPath;

            regPath = RootPath;

            Registry.SetValue(regPath, "Layout", "Default");
            Registry.SetValue(regPath, "Version", Assembly.GetExecutingAssembly().GetName().Version.ToString());

            // Layout values go into a subkey, so the root keeps only Layout and Version.
            regPath += @"\Default";

            Registry.SetValue(regPath, "CardHeight", "350");
            Registry.SetValue(regPath, "CardWidth", "550");
            
            Registry.SetValue(regPath, "CallLeft", "130");
            Registry.SetValue(regPath, "CallTop", "32");
            
            Registry.SetValue(regPath, "DateLeft", "130");
            Registry.SetValue(regPath, "DateTop", "70");

            Registry.SetValue(regPath, "TimeLeft", "130");
            Registry.SetValue(regPath, "TimeTop", "102");

            Registry.SetValue(regPath, "FrequencyLeft", "130");
            Registry.SetValue(regPath, "FrequencyTop", "138");

            Registry.SetValue(regPath, "ModeLeft", "130");
            Registry.SetValue(regPath, "ModeTop", "170");

            Registry.SetValue(regPath, "NoteLeft", "130");
            Registry.SetValue(regPath, "NoteTop", "205");

            Registry.SetValue(regPath, "FontNames", new string[] { SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name });
            Registry.SetValue(regPath, "FontSizes", new string[] { SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString() });
            Registry.SetValue(regPath, "FontStyles", new string[] { "Regular", "Regular", "Regular", "Regular", "Regular", "Regular" });
            Registry.SetValue(regPath, "Colors", new string[] { "FF000000", "FF000000", "FF000000", "FF000000", "FF000000", "FF000000" });

            Registry.SetValue(regPath, "Background", "sample.jpg");
        }

        /// <summary>
        /// Brings the registry to the current format. With no vendor key or no QslPrint key it
        /// calls InitRegistry and returns. When the QslPrint key has no Version value, the values
        /// are taken as the old flat format kept directly in the root key: they are copied into a
        /// new Main layout, a Default layout is written beside it, Main is made active, and the
        /// flat values are deleted. In every other case only the Version value is rewritten.
        /// </summary>
        public void UpdateRegistry()
        {
            /* Fix old formats */
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZALMETRO");
                // OpenSubKey returns null for a missing key, so no settings were ever written
                // here.
                if (key == null)
                {
                    InitRegistry();
                    return;
                }

                key.Close();
                key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZALMETRO\QslPrint", true);
                if (key == null)
                {
                    InitRegistry();
                    return;
                }

                // A missing Version value marks the old, flat format.
                if (key.GetValue("Version") == null)
                    { // version 0
                        string str;
                        // Old card sizes are read as floats with 3.5 and 5.5 as fallbacks; they
                        // are scaled by 100 below, so 3.5 becomes 350, the size the layout subkeys
                        // use.
                        float ch = (str = Registry.GetValue(RootPath, "CardHeight", "").ToString()) == null || str.Length == 0 ? 3.5f : float.Parse(str);
                        float cw = (str = Registry.GetValue(RootPath, "CardWidth", "").ToString()) == null || str.Length == 0 ? 5.5f : float.Parse(str);

                        // Two fallbacks differ from the Default values written below: CallTop
                        // falls back to 34 and DateTop to 68, against 32 and 70.
                        int lx = (str = Registry.GetValue(RootPath, "CallLeft", "130").ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                        int ly = (str = Registry.GetValue(RootPath, "CallTop", "34").ToString()) == null || str.Length == 0 ? 34 : int.Parse(str);

                        int lxd = (str = Registry.GetValue(RootPath, "DateLeft", "130").ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                        int lyd = (str = Registry.GetValue(RootPath, "DateTop", "68").ToString()) == null || str.Length == 0 ? 68 : int.Parse(str);

                        int lxt = (str = Registry.GetValue(RootPath, "TimeLeft", "130").ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                        int lyt = (str = Registry.GetValue(RootPath, "TimeTop", "102").ToString()) == null || str.Length == 0 ? 102 : int.Parse(str);

                        int lxf = (str = Registry.GetValue(RootPath, "FrequencyLeft", "130").ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                        int lyf = (str = Registry.GetValue(RootPath, "FrequencyTop", "138").ToString()) == null || str.Length == 0 ? 138 : int.Parse(str);

                        int lxm = (str = Registry.GetValue(RootPath, "ModeLeft", "130").ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                        int lym = (str = Registry.GetValue(RootPath, "ModeTop", "170").ToString()) == null || str.Length == 0 ? 170 : int.Parse(str);

                        int lxn = (str = Registry.GetValue(RootPath, "NoteLeft", "130").ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                        int lyn = (str = Registry.GetValue(RootPath, "NoteTop", "205").ToString()) == null || str.Length == 0 ? 205 : int.Parse(str);

                        // The old format had one font name and one size; both are copied to all
                        // six fields of Main below.
                        string fn = Registry.GetValue(RootPath, "FontName", SystemFonts.DefaultFont.Name).ToString();
                        string fs = Registry.GetValue(RootPath, "FontSize", SystemFonts.DefaultFont.Size.ToString()).ToString();
                        string bg = Registry.GetValue(RootPath, "Background", "").ToString();

                        // Main, which receives the old values, becomes the active layout, while
                        // Default gets the factory values.
                        Registry.SetValue(RootPath, "Layout", "Main");

                        string regPath = RootPath + @"\Default";

                        Registry.SetValue(regPath, "CardHeight", "350");
                        Registry.SetValue(regPath, "CardWidth", "550");

                        Registry.SetValue(regPath, "CallLeft", "130");
                        Registry.SetValue(regPath, "CallTop", "32");

                        Registry.SetValue(regPath, "DateLeft", "130");
                        Registry.SetValue(regPath, "DateTop", "70");

                        Registry.SetValue(regPath, "TimeLeft", "130");
                        Registry.SetValue(regPath, "TimeTop", "102");

                        Registry.SetValue(regPath, "FrequencyLeft", "130");
                        Registry.SetValue(regPath, "FrequencyTop", "138");

                        Registry.SetValue(regPath, "ModeLeft", "130");
                        Registry.SetValue(regPath, "ModeTop", "170");

                        Registry.SetValue(regPath, "NoteLeft", "130");
                        Registry.SetValue(regPath, "NoteTop", "205");

                        Registry.SetValue(regPath, "FontNames", new string[] { SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name });
                        Registry.SetValue(regPath, "FontSizes", new string[] { SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString() });
                        Registry.SetValue(regPath, "FontStyles", new string[] { "Regular", "Regular", "Regular", "Regular", "Regular", "Regular" });
                        Registry.SetValue(regPath, "Colors", new string[] { "FF000000", "FF000000", "FF000000", "FF000000", "FF000000", "FF000000" });

                        Registry.SetValue(regPath, "Background", "sample.jpg");

                        regPath = RootPath + @"\Main";

                        // SetValue on a float stores it as text, so 100f * 3.5f is written as the
                        // string 350, which ReadRegistry later turns back into an int.
                        Registry.SetValue(regPath, "CardHeight", 100f * ch);
                        Registry.SetValue(regPath, "CardWidth", 100f * cw);

                        Registry.SetValue(regPath, "CallLeft", lx);
                        Registry.SetValue(regPath, "CallTop", ly);

                        Registry.SetValue(regPath, "DateLeft", lxd);
                        Registry.SetValue(regPath, "DateTop", lyd);

                        Registry.SetValue(regPath, "TimeLeft", lxt);
                        Registry.SetValue(regPath, "TimeTop", lyt);

                        Registry.SetValue(regPath, "FrequencyLeft", lxf);
                        Registry.SetValue(regPath, "FrequencyTop", lyf);

                        Registry.SetValue(regPath, "ModeLeft", lxm);
                        Registry.SetValue(regPath, "ModeTop", lym);

                        Registry.SetValue(regPath, "NoteLeft", lxn);
                        Registry.SetValue(regPath, "NoteTop", lyn);

                        Registry.SetValue(regPath, "FontNames", new string[] { fn, fn, fn, fn, fn, fn });
                        Registry.SetValue(regPath, "FontSizes", new string[] { fs, fs, fs, fs, fs, fs });
                        // No style is read from the old values, so Main takes the system font's
                        // style for all six fields.
                        Registry.SetValue(regPath, "FontStyles", new string[] { SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString() });
                        Registry.SetValue(regPath, "Colors", new string[] { "FF000000", "FF000000", "FF000000", "FF000000", "FF000000", "FF000000" });
                        Registry.SetValue(regPath, "Background", bg);

                        // A second, writable handle on the root removes the flat values now copied
                        // into Main; passing false means a value that is already absent raises no
                        // error.
                        RegistryKey CPKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZALMETRO\QslPrint", true);

                        CPKey.DeleteValue("CardHeight", false);
                        CPKey.DeleteValue("CardWidth", false);

                        CPKey.DeleteValue("CallLeft", false);
                        CPKey.DeleteValue("CallTop", false);

                        CPKey.DeleteValue("DateLeft", false);
                        CPKey.DeleteValue("DateTop", false);

                        CPKey.DeleteValue("TimeLeft", false);
                        CPKey.DeleteValue("TimeTop", false);

                        CPKey.DeleteValue("FrequencyLeft", false);
                        CPKey.DeleteValue("FrequencyTop", false);

                        CPKey.DeleteValue("ModeLeft", false);
                        CPKey.DeleteValue("ModeTop", false);

                        CPKey.DeleteValue("NoteLeft", false);
                        CPKey.DeleteValue("NoteTop", false);

                        CPKey.DeleteValue("FontName", false);
                        CPKey.DeleteValue("FontSize", false);

                        CPKey.DeleteValue("Background", false);

                        CPKey.Close();
                    }
                key.Close();

                // Runs after a migration and on every normal start, so Version ends up as the
                // running assembly's version whenever this line is reached.
                Registry.SetValue(RootPath, "Version", Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }

        /// <summary>
        /// Loads the active layout into the fields. UpdateRegistry must run first, because on an
        /// empty or old-format registry the layout subkey read here would not exist yet.
        /// </summary>
        public void ReadRegistry ()
        {
            string regPath, str;

            UpdateRegistry();

            /* Read all values */

                Layout = Registry.GetValue(RootPath, "Layout", "Default").ToString();
                Layouts = ReadLayouts();

                regPath = RootPath + @"\" + Layout;

                Background = Registry.GetValue(regPath, "Background", "sample.jpg").ToString();

                // The casts need the values to be stored as multi-string entries; each default
                // array of six is used only when the value is missing from the layout subkey.
                FontNames = (string[]) Registry.GetValue(regPath, "FontNames", new string[] { SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name, SystemFonts.DefaultFont.Name });
                FontSizes = (string[]) Registry.GetValue(regPath, "FontSizes", new string[] { SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString(), SystemFonts.DefaultFont.Size.ToString() });
                FontStyles = (string[]) Registry.GetValue(regPath, "FontStyles", new string[] { SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString(), SystemFonts.DefaultFont.Style.ToString() });
                Colors = (string[]) Registry.GetValue(regPath, "Colors", new string[] { "FF000000", "FF000000", "FF000000", "FF000000", "FF000000", "FF000000" });

                // Sizes and positions may be stored as numbers or as strings, so each one goes
                // through ToString and then int.Parse. A card size saved as a float by the
                // migration must be a whole number, such as 350, to parse.
                CardHeight = (str = Registry.GetValue(regPath, "CardHeight", 350).ToString()) == null || str.Length == 0 ? 350 : int.Parse(str);
                CardWidth = (str = Registry.GetValue(regPath, "CardWidth", 550).ToString()) == null || str.Length == 0 ? 550 : int.Parse(str);

                // Each X/Y pair is a field's Left and Top value, with the same fallbacks
                // InitRegistry writes to Default.
                X[0] = (str = Registry.GetValue(regPath, "CallLeft", 130).ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                Y[0] = (str = Registry.GetValue(regPath, "CallTop", 32).ToString()) == null || str.Length == 0 ? 32 : int.Parse(str);

                X[1] = (str = Registry.GetValue(regPath, "DateLeft", 130).ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                Y[1] = (str = Registry.GetValue(regPath, "DateTop", 70).ToString()) == null || str.Length == 0 ? 70 : int.Parse(str);

                X[2] = (str = Registry.GetValue(regPath, "TimeLeft", 130).ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                Y[2] = (str = Registry.GetValue(regPath, "TimeTop", 102).ToString()) == null || str.Length == 0 ? 102 : int.Parse(str);

                X[3] = (str = Registry.GetValue(regPath, "FrequencyLeft", 130).ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                Y[3] = (str = Registry.GetValue(regPath, "FrequencyTop", 138).ToString()) == null || str.Length == 0 ? 138 : int.Parse(str);

                X[4] = (str = Registry.GetValue(regPath, "ModeLeft", 130).ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                Y[4] = (str = Registry.GetValue(regPath, "ModeTop", 170).ToString()) == null || str.Length == 0 ? 170 : int.Parse(str);

                X[5] = (str = Registry.GetValue(regPath, "NoteLeft", 130).ToString()) == null || str.Length == 0 ? 130 : int.Parse(str);
                Y[5] = (str = Registry.GetValue(regPath, "NoteTop", 205).ToString()) == null || str.Length == 0 ? 205 : int.Parse(str);
        }

        /// <summary>
        /// Saves every field to the subkey named by Layout, creating it if it does not exist. Ints
        /// go in as DWORD values and arrays as multi-string values. The root's Layout value is left
        /// alone; WriteLayout is what changes the active layout.
        /// </summary>
        public void WriteRegistry ()
        {
            string regPath;

            regPath = RootPath + @"\" + Layout;

            Registry.SetValue(regPath, "Background", Background);

            Registry.SetValue(regPath, "FontNames", FontNames);
            Registry.SetValue(regPath, "FontSizes", FontSizes);
            Registry.SetValue(regPath, "FontStyles", FontStyles);
            Registry.SetValue(regPath, "Colors", Colors);
            
            Registry.SetValue(regPath, "CardWidth", CardWidth);
            Registry.SetValue(regPath, "CardHeight", CardHeight);


            Registry.SetValue(regPath, "CallLeft", X[0]);
            Registry.SetValue(regPath, "CallTop", Y[0]);

            Registry.SetValue(regPath, "DateLeft", X[1]);
            Registry.SetValue(regPath, "DateTop", Y[1]);

            Registry.SetValue(regPath, "TimeLeft", X[2]);
            Registry.SetValue(regPath, "TimeTop", Y[2]);

            Registry.SetValue(regPath, "FrequencyLeft", X[3]);
            Registry.SetValue(regPath, "FrequencyTop", Y[3]);

            Registry.SetValue(regPath, "ModeLeft", X[4]);
            Registry.SetValue(regPath, "ModeTop", Y[4]);

            Registry.SetValue(regPath, "NoteLeft", X[5]);
            Registry.SetValue(regPath, "NoteTop", Y[5]);
        }

        /// <summary>
        /// Lists the layouts as the subkey names of the root key. Any failure, including a missing
        /// root key, yields null instead of an exception.
        /// </summary>
        public string[] ReadLayouts ()
        {
            try
            {
                RegistryKey CPKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZALMETRO\QslPrint");
                string[] names = CPKey.GetSubKeyNames();

                CPKey.Close();
                return names;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Saves the current fields under the given name, so the new layout starts as a copy of
        /// what is loaded, then refreshes Layouts. The active layout recorded at the root does not
        /// change until WriteLayout is called.
        /// </summary>
        public void AddLayout (string layout)
        {
            this.Layout = layout;
            
            WriteRegistry();
            
            Layouts = ReadLayouts();
        }

        /// <summary>
        /// Makes a layout active both in memory and at the root without loading its values;
        /// ReadRegistry does the loading.
        /// </summary>
        public void WriteLayout (string layout)
        {
            this.Layout = layout;

            Registry.SetValue(RootPath, "Layout", this.Layout);
        }

        /// <summary>
        /// Removes a layout and falls back to Default. Layouts must hold the name exactly once,
        /// since the copy has one slot fewer: with Layouts {Default, Main, Club} and layout Main, i
        /// runs 0 to 2 and j ends at 2, giving {Default, Club}. Names are compared
        /// case-sensitively.
        /// </summary>
        public void DeleteLayout (string layout)
        {
            string[] strcpy = new string[Layouts.Length-1];
            int i, j;


            for (i=j=0;i<Layouts.Length;i++)
            {
                if (Layouts[i] != layout)
                {
                    strcpy[j] = Layouts[i];
                    j++;
                }
            }

            Layouts = strcpy;


            // Default is made active before the subkey is removed, so the root stops pointing at
            // the layout being deleted.
            WriteLayout("Default");
            this.Layout = "Default";

            
            RegistryKey CPKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZALMETRO\QslPrint", true);
            CPKey.DeleteSubKey(layout);
            CPKey.Close();

            // Reloads Default's values into the fields and replaces the array built above with a
            // fresh list read from the registry.
            ReadRegistry();
        }
    }
}
