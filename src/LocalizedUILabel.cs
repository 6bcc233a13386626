using UnityEngine;
using System.Text.RegularExpressions;
/*
 * This is inherited from UILabel (that is what superclass normally displays text)
 * All you have to do - just add this class to UILabel, it will set "key" as
 * text automatically and localize it
 * */
public class LocalizedUILabel : UILabel
{
    private string keyString = null;

    /// <summary>
    /// The label's initial text is kept as the source of keys. It is replaced only while playing,
    /// so the editor keeps showing the keys.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        keyString = this.text;
        if (Application.isPlaying)
        {
            this.text = Localize(keyString);
        }
    }

    private string Localize(string source)
    {

        // The lookarounds keep the brackets out of each match, so "[play]" matches "play" at the
        // index just after "[".
        string pattern = @"(?<=\[)(\w*\s*\d*)*(?=\])";

        string output = source;
        MatchCollection matches = Regex.Matches(source, pattern);
        int pos = 0;
        foreach (Match match in matches)
        {
            //localized value to substitute the key in brackets
            string localization = Localizator.GetString(match.Value);
            // The -1 and +1 widen the cut by one character on each side, removing the brackets
            // along with the key.
            output = output.Substring(0, match.Index - 1 + pos) +
                localization + output.Substring(match.Index + match.Length + 1 + pos);
            //inc. the read portion of string to its length
            pos += localization.Length - match.Length - 2;
           
        }
        return output;
    }
}
