// BxLibCore.BxCodingConvention is imported by the data access layer; the helpers it uses are BxCoreUtility's
// extension methods in BxLibCore, so nothing is declared here (a second declaration would make the calls ambiguous).
namespace BxLibCore.BxCodingConvention
{
}
