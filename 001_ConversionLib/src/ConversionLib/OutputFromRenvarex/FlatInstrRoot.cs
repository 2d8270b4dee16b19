namespace ConversionLib.OutputFromRenvarex
{
    /// <summary>
    /// Base of the mandate responses: a response with no mandates still gets its header and
    /// trailer file, with zero counts.
    /// </summary>
    public abstract class FlatInstrRoot : FlatResponse
    {
        protected override bool GenerateEmptyFile()
        {
            return true;
        }
    }
}
