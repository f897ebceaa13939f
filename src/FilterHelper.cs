/*
 * Masks listed words in a text: a newline-separated word list is grouped by first character, and
 * Filter scans SourctText, at each character that starts a listed word trying that word's
 * remainders longest first and overwriting the match with a replacement character. Check tests one
 * remainder right after the shared cursor and reports the match length to Filter through a field.
 */
using System.Collections.Generic;

public class FilterHelper
{
    private readonly Dictionary<char, List<string>> _groupDic = new Dictionary<char, List<string>>();

    private readonly string BadWord;

    private int _cursor;

    private int _wordlength;

    private int _nextCursor;

    public FilterHelper(string badWord)
    {
        this.BadWord = badWord;
    }

    public string SourctText { get; set; }

    /// <summary>
    /// Parses the list only while the table is empty; duplicate lines are dropped, and lines "ab"
    /// and "a" give 'a' → ["b", ""].
    /// </summary>
    private void LoadDictionary()
    {
        if (!string.IsNullOrEmpty(this.BadWord) && this._groupDic.Count == 0)
        {
            string[] array = this.BadWord.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

            List<string> list = new List<string>();
            for (int i = 0, iMax = array.Length; i < iMax; i++)
            {
                if (!list.Contains(array[i]))
                {
                    list.Add(array[i]);
                }
            }

            for (int i = 0, iMax = list.Count; i < iMax; i++)
            {
                string item = list[i];
                if (item.Length > 0)
                {
                    if (!this._groupDic.ContainsKey(item[0]))
                    {
                        this._groupDic[item[0]] = new List<string>();
                    }

                    this._groupDic[item[0]].Add(item.Substring(1));
                }
            }
        }
    }

    private bool Check(string blackWord)
    {
        this._wordlength = 0;
        this._nextCursor = this._cursor + 1;
        var result = false;
        if (this._nextCursor + blackWord.Length > this.SourctText.Length)
        {
            return false;
        }

        // A match counts only if it starts exactly after the cursor; _wordlength then tells Filter
        // how many extra characters to mask.
        int tmpWordCur = this.SourctText.IndexOf(blackWord, this._nextCursor, System.StringComparison.CurrentCulture);
        if (tmpWordCur >= 0 && tmpWordCur == this._nextCursor)
        {
            result = true;
            this._nextCursor = tmpWordCur + blackWord.Length + 1;
            this._wordlength = blackWord.Length;
        }

        return result;
    }

    public string Filter(char replaceChar)
    {
        if (string.IsNullOrEmpty(this.SourctText))
        {
            return string.Empty;
        }

        this.LoadDictionary();
        this._cursor = 0;

        char[] targetTextCharArray = this.SourctText.ToCharArray();

        for (int i = 0; i < this.SourctText.Length; i++)
        {
            char item = this.SourctText[i];

            if (this._groupDic.ContainsKey(item))
            {
                var lst = this._groupDic[item];
                // Longest first, so the longest word wins and a one-character word's empty
                // remainder is tried last.
                lst.Sort((item1, item2) => { return item2.Length.CompareTo(item1.Length); } );

                for (int j = 0, jMax = lst.Count; j < jMax; j++)
                {
                    string strItem = lst[j];
                    this._wordlength = 0;
                    if (strItem.Length == 0 || this.Check(strItem))
                    {
                        // Masks the first character plus _wordlength more; for "ab" in "xab", i =
                        // 1 masks indices 1 and 2, giving "x**" with '*'.
                        for (int k = 0; k < this._wordlength + 1 && targetTextCharArray.Length > k + this._cursor; k++)
                        {
                            targetTextCharArray[k + this._cursor] = replaceChar;
                        }

                        // Skips the masked characters; with the increment below, _cursor stays
                        // equal to i.
                        this._cursor += this._wordlength;
                        i += this._wordlength;
                        break;
                    }
                }
            }

            this._cursor++;
        }

        return new string(targetTextCharArray);
    }
}
