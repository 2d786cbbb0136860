/*
 * Checks the TextMesh Pro digit validator outside any scene: it returns each digit and appends it
 * at the caret.
 */
using TMPro;
using Xunit;

public class TextFieldTests
{
    [Fact]
    public void DigitValidatorTakesDigitsAndRefusesLetters()
    {
        var validator = new TMP_DigitValidator();
        string text = "";
        int pos = 0;

        Assert.Equal('1', validator.Validate(ref text, ref pos, '1'));
        Assert.Equal('2', validator.Validate(ref text, ref pos, '2'));
        // A letter returns '\0' and leaves the text and caret at 2.
        Assert.Equal('\0', validator.Validate(ref text, ref pos, 'a'));
        Assert.Equal(2, pos);
        Assert.Equal('3', validator.Validate(ref text, ref pos, '3'));
        Assert.Equal("123", text);
        Assert.Equal(3, pos);
    }
}
