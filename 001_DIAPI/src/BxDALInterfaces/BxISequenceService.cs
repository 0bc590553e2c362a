namespace BxDALInterfaces
{
    /// <summary>
    /// Codes for new records (user-table Code, BxID): numbers kept in the company database, written as text.
    /// </summary>
    public interface BxISequenceService
    {
        /// <summary>Takes the next code.</summary>
        string GetNextNumber();

        /// <summary>Takes count codes at once: first to last.</summary>
        void GetBlock(int count, out string first, out string last);

        /// <summary>Advances the code by one; returns it.</summary>
        string IncrementSequence(ref string sequence);

        /// <summary>Advances the code by n; returns it.</summary>
        string IncrementSequence(ref string sequence, long n);

        string LongToSequence(long sequence);

        long SequenceToLong(string sequence);
    }
}
