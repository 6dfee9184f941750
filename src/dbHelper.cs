namespace dnaFusion
{
    using System.Configuration;

    /// <summary>
    /// The database settings of an application, read from appSettings as
    /// "&lt;application&gt;.SqlInstance" and "&lt;application&gt;.DatabaseName", and the stored login.
    /// </summary>
    public static class dbHelper
    {
        /// <summary>The stored SQL login, or null to use Windows integrated security.</summary>
        public static string userName = ConfigurationManager.AppSettings["DbUserName"];

        /// <summary>The stored SQL password, or null when none is stored.</summary>
        public static string passWord = ConfigurationManager.AppSettings["DbPassword"];

        public static string DNASqlInstanceName(string applicationName)
        {
            return ConfigurationManager.AppSettings[applicationName + ".SqlInstance"];
        }

        public static string DNASqlDatabaseName(string applicationName)
        {
            return ConfigurationManager.AppSettings[applicationName + ".DatabaseName"];
        }
    }
}
