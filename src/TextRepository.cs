using System;

/// <summary>
/// Handles the line by line of a script, without any atribute manipulation or neither search indexes.
/// </summary>
public class TextRepository
{

    private string[] _lines;
    private int _index;

    public TextRepository(string script)
    {
        // Blank lines are dropped, so indexes count only non-empty lines; line endings other than
        // the platform newline are not split.
        _lines = script.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Return a line on a especific indxe
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetLine(int index)
    {
        // Negative indexes are not caught and throw.
        if (_lines.Length > index)
            return _lines[index];
        else
            return "TRANSLATION ERROR";
    }

    /// <summary>
    /// Returns next line of [index].
    /// </summary>
    /// <returns></returns>
    public string GetNext()
    {
        // _index starts at zero and only moves forward; after the last line every call returns the
        // END marker.
        if (_index < _lines.Length)
            return _lines[_index++];
        else
            return "END";
    }
}
