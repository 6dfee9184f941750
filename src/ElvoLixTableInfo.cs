namespace ElvoLix
{
    using System;

    /// <summary>
    /// A table to extract and the row filter applied to it. Sorted and shown by its table name.
    /// </summary>
    public class ElvoLixTableInfo : IComparable<ElvoLixTableInfo>
    {
        public string TableName { get; set; }

        public string WhereClause { get; set; }

        public int CompareTo(ElvoLixTableInfo other)
        {
            return string.Compare(this.TableName, other?.TableName, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return this.TableName;
        }
    }
}
