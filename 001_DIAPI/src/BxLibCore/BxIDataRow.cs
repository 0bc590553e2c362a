namespace BxLibCore
{
    /// <summary>A row that has a code (the key of the add-on's user tables and request tables).</summary>
    public interface BxIDataRow
    {
        string Code { get; }
    }
}
