/*
 * Contract pairing a settable FlatType with a method that returns a file name built from
 * outputFolder and orgCd.
 */
namespace ConversionLib.OutputFromRenvarex
{
    public interface IFlatFileNameHandler
    {
        FlatFileNameHandler.FlatType FType { get; set; }

        string GenerateCompliantFileName(string outputFolder, string orgCd);
    }
}
