/*
 * Lists five casings; AsIs aliases PreserveOriginal, value 0.
 */
namespace QuateRel
{
    public enum LetterCasing
    {
        PreserveOriginal,
        Sentence,
        Title,
        LowerCase,
        AllCaps,
        AsIs = PreserveOriginal,
    }
}
