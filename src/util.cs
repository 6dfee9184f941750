namespace dnaFusion
{
    using System;

    /// <summary>
    /// Command-line switches of the form "-name value", and small string helpers.
    /// </summary>
    public static class util
    {
        public static bool HasCmdLineSwitch(string name)
        {
            return Array.FindIndex(Environment.GetCommandLineArgs(), a => IsSwitch(a, name)) >= 0;
        }

        /// <summary>The value that follows the switch, or null when the switch or its value is missing.</summary>
        public static string ExtractCmdLineParam(string name)
        {
            var args = Environment.GetCommandLineArgs();
            var ndx = Array.FindIndex(args, a => IsSwitch(a, name));
            return ndx >= 0 && ndx + 1 < args.Length ? args[ndx + 1] : null;
        }

        public static string ExtractBrackets(this string name)
        {
            return name?.Replace("[", "").Replace("]", "");
        }

        private static bool IsSwitch(string arg, string name)
        {
            return arg.StartsWith("-") && arg.Substring(1).Equals(name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
