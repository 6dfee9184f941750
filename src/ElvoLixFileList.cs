namespace ElvoLix
{
    using System.Collections.Generic;

    /// <summary>
    /// A named list of tables: the JSON of a preset file and of a support-code file.
    /// </summary>
    public class ElvoLixFileList
    {
        public string ListName { get; set; }

        public List<ElvoLixTableInfo> TableNames { get; set; } = new List<ElvoLixTableInfo>();

        public override string ToString()
        {
            return this.ListName;
        }
    }
}
