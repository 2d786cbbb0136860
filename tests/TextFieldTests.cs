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

        Assert.Equal('7', validator.Validate(ref text, ref pos, '7'));
        Assert.Equal(1, pos);
        Assert.Equal('\0', validator.Validate(ref text, ref pos, 'a'));
        Assert.Equal(1, pos);
    }
}
