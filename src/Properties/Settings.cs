/*
 * Typed wrapper over the .NET application settings: each property reads and writes one named entry
 * of ApplicationSettingsBase, with its default taken from its DefaultSettingValue attribute. The
 * user-scoped entries have setters and are stored per user by Save. The two database entries are
 * application-scoped and read-only. The forms here all use the one shared instance Default.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;

namespace mdc.Properties
{
    //*******************************************************************************************************************
    //Einstellungen des Programms. Die Vorgabewerte der Benutzereinstellungen stehen hier in den Attributen:
    //stünden sie in der App.config, speicherte Mono keine Änderung mehr (mono/mono#20055)
    //*******************************************************************************************************************
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized; it is
        /// created once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue(@"True")]
        public bool Test
        {
            get { return ((bool)(this["Test"])); }
            set { this["Test"] = value; }
        }

        /// <summary>
        /// The order form sets this to true after it has written the order data.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"False")]
        public bool bestellt
        {
            get { return ((bool)(this["bestellt"])); }
            set { this["bestellt"] = value; }
        }

        /// <summary>
        /// The order form sets this together with bestellt.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"False")]
        public bool switched
        {
            get { return ((bool)(this["switched"])); }
            set { this["switched"] = value; }
        }

        /// <summary>
        /// Backs the Setup box for copying files before cleaning; that box is disabled when
        /// MainWindow.test is true.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"True")]
        public bool copy
        {
            get { return ((bool)(this["copy"])); }
            set { this["copy"] = value; }
        }

        /// <summary>
        /// Backs the Setup box for overwriting existing files in the target folder, off by default.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"False")]
        public bool overwrite
        {
            get { return ((bool)(this["overwrite"])); }
            set { this["overwrite"] = value; }
        }

        /// <summary>
        /// Backs the Setup box for showing errors while renaming, off by default.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"False")]
        public bool show_errors
        {
            get { return ((bool)(this["show_errors"])); }
            set { this["show_errors"] = value; }
        }

        /// <summary>
        /// Backs the Setup box for removing leading numbers such as track numbers, on by default.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"True")]
        public bool nummern_entf
        {
            get { return ((bool)(this["nummern_entf"])); }
            set { this["nummern_entf"] = value; }
        }

        /// <summary>
        /// Backs the Setup box that lets artist names on the blacklist keep their numbers.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"True")]
        public bool blacklistcheck
        {
            get { return ((bool)(this["blacklistcheck"])); }
            set { this["blacklistcheck"] = value; }
        }

        /// <summary>
        /// Backs the Setup box for removing dots.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"True")]
        public bool punkte_entf
        {
            get { return ((bool)(this["punkte_entf"])); }
            set { this["punkte_entf"] = value; }
        }

        /// <summary>
        /// Backs the Setup box for removing underscores.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"True")]
        public bool unterstriche_entf
        {
            get { return ((bool)(this["unterstriche_entf"])); }
            set { this["unterstriche_entf"] = value; }
        }

        /// <summary>
        /// Backs the Setup box for removing brackets together with their content, off by default.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"False")]
        public bool klammern_entf
        {
            get { return ((bool)(this["klammern_entf"])); }
            set { this["klammern_entf"] = value; }
        }

        /// <summary>
        /// Backs the Setup box for numbering a name that already exists, as in Name(1), on by
        /// default.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"True")]
        public bool rename
        {
            get { return ((bool)(this["rename"])); }
            set { this["rename"] = value; }
        }

        /// <summary>
        /// Backs the Setup box for writing file names in capital letters.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"False")]
        public bool gross
        {
            get { return ((bool)(this["gross"])); }
            set { this["gross"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue(@"False")]
        public bool cleanUP
        {
            get { return ((bool)(this["cleanUP"])); }
            set { this["cleanUP"] = value; }
        }

        /// <summary>
        /// The default is an empty string collection stored as XML.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />")]
        public StringCollection names
        {
            get { return ((StringCollection)(this["names"])); }
            set { this["names"] = value; }
        }

        /// <summary>
        /// The default holds five extensions (.nfo, .sfv, .m3u, .url, .db), stored as an XML string
        /// array; it must keep the same length as clean_bools, because both are indexed together.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><string>.nfo</string><string>.sfv</string><string>.m3u</string><string>.url</string><string>.db</string></ArrayOfString>")]
        public List<string> clean_ext
        {
            get { return ((List<string>)(this["clean_ext"])); }
            set { this["clean_ext"] = value; }
        }

        /// <summary>
        /// The default holds five true values, one per default extension, in the same order, so
        /// every default extension starts checked.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfBoolean xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><boolean>true</boolean><boolean>true</boolean><boolean>true</boolean><boolean>true</boolean><boolean>true</boolean></ArrayOfBoolean>")]
        public List<bool> clean_bools
        {
            get { return ((List<bool>)(this["clean_bools"])); }
            set { this["clean_bools"] = value; }
        }

        /// <summary>
        /// Application-scoped with no setter, so Save never changes it; the default is localhost.
        /// </summary>
        [ApplicationScopedSetting()]
        [DefaultSettingValue(@"localhost")]
        public string db_host
        {
            get { return ((string)(this["db_host"])); }
        }

        /// <summary>
        /// Name of the database, "mdc" by default, read-only like db_host.
        /// </summary>
        [ApplicationScopedSetting()]
        [DefaultSettingValue(@"mdc")]
        public string db_name
        {
            get { return ((string)(this["db_name"])); }
        }
    }
}
