/*
 * Hands out spelling challenges. Each GenerateWord call takes the next word from the list the
 * Database supplies and, on a coin flip, returns it unchanged or returns a misspelling made by
 * ModifyWord. ModifyWord tries randomly ordered spelling rules until one changes the word, and
 * falls back to swapping two adjacent letters. It records both spellings in correctWord and
 * wrongWord so other scripts can read them afterward. counter walks through dbWords, Update
 * fetches more words when it reaches the end, and a single instance survives scene loads while
 * later copies destroy themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Size of the rule-index list. ModifyWord's switch handles values only up to 70, so any other
    /// value that is drawn changes nothing and the search goes on.
    /// </summary>
    static int nCases = 100;
    /// <summary>
    /// One generator shared by all instances, used for the rule draw and ShuffleModCases; the other
    /// random choices use UnityEngine.Random.
    /// </summary>
    static System.Random rand = new System.Random();
    /// <summary>
    /// Holds the numbers 0 to 99. ModifyWord reshuffles it in place on every call, so it always
    /// remains a permutation of those values.
    /// </summary>
    List<int> order = new List<int>(nCases);
    Database database;
    List<DBWord> dbWords;
    /// <summary>
    /// Index of the next unused entry in dbWords; it only ever increases.
    /// </summary>
    int counter;
    /// <summary>
    /// Null after a word was returned unchanged. GameOverUI depends on that to tell a right word
    /// from a wrong one.
    /// </summary>
    public string wrongWord;
    public string correctWord;
    /// <summary>
    /// Shared by all GameManager objects and set by the first one to start.
    /// </summary>
    private static GameManager instance = null;

    // Start is called before the first frame update
    void Start()
    {
        // Words are loaded only when this object starts in the Playing scene. This happens before
        // the singleton check, so even a copy about to be destroyed queries the database.
        if(SceneManager.GetActiveScene().Equals(SceneManager.GetSceneByName("Playing")))
        {
            try
            {
                database = GameObject.Find("Database").GetComponent<Database>();
                dbWords = database.GetGeneratedWords();
            }
            catch (NullReferenceException)
            {
                throw new Exception("database not found");
            }
        }
        // The first GameManager is kept across scenes. Any later one is destroyed and returns
        // early, so only the kept instance fills order.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        for (int i = 0; i < nCases; i++)
        {
            order.Add(i);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(SceneManager.GetActiveScene().Equals(SceneManager.GetSceneByName("Playing")))
        {
            // GetGeneratedWords appends another batch to the same list rather than replacing it,
            // so counter stays valid and simply moves on into the new entries.
            if (counter >= dbWords.Count)
            {
                dbWords = database.GetGeneratedWords();
            }
        }
    }

    public bool isWordInDB(string word)
    {
        // Checks against the larger word file, so a word that is not in the playable list can
        // still count as a real word.
        return database.IsWordInDB(word);
    }

    public string GenerateWord()
    {
        // RandomBool gives even odds, so about half of the words shown are misspelled.
        bool chooseWord = RandomBool();
        if(chooseWord)
        {
            return ModifyWord();
        }
        else
        {
            // The returned word is spelled correctly, so wrongWord is cleared to null to mark
            // that.
            correctWord = dbWords[counter++].GetWord();
            wrongWord = null;
            return correctWord;
        }
    }

    public string GetWrongWord()
    {
        return wrongWord;
    }

    public string GetCorrectWord()
    {
        return correctWord;
    }

    /// <summary>
    /// Reads the word at counter together with its phonetic form, advances counter, and builds a
    /// misspelling in wrongWord. Each rule tests correctWord but edits wrongWord. Because the loop
    /// stops as soon as the two differ, wrongWord still equals correctWord whenever a rule runs, so
    /// at most one rule changes the word per call.
    /// </summary>
    private string ModifyWord()
    {
        correctWord = dbWords[counter].GetWord();
        string correctPhoneticWord = dbWords[counter].GetPhonetic();
        counter++;
        wrongWord = correctWord;
        // Runs at most order.Count times, counting i down from 99, and stops after the first pass
        // that leaves wrongWord different from correctWord.
        for (int i = order.Count - 1; i >= 0 && correctWord.Equals(wrongWord); i--)
        {
            // The range is the untried part of the list, 0 to i, so index 0 can be drawn too, and
            // the last pass tries the one rule left there.
            int randomIndex = rand.Next(0, i + 1);
            // Swapping the drawn value into slot i is a Fisher-Yates step. Positions above i hold
            // rules already tried in this call, so no rule runs twice.
            int temp = order[randomIndex];
            order[randomIndex] = order[i];
            order[i] = temp;
            // Each case tests for a spelling pattern and replaces it. String.Replace changes every
            // occurrence, not only the one the test looked at, so a rule gated by an ending, such
            // as case 14 for "ar", also rewrites earlier matches. Example: "cellar" becomes
            // "celler".
            switch (order[i])
            {
                case 0:
                    if (correctWord.Contains("ch"))
                    {
                        wrongWord = wrongWord.Replace("ch", "sh");
                    }
                    break;
                case 1:
                    if (correctWord.Contains("ie"))
                    {
                        wrongWord = wrongWord.Replace("ie", "ei");
                    }
                    break;
                case 2:
                    if (correctWord.Contains("ght"))
                    {
                        wrongWord = wrongWord.Replace("ght", "te");
                    }
                    break;
                case 3:
                    if (correctWord.Contains("sh"))
                    {
                        wrongWord = wrongWord.Replace("sh", "ch");
                    }
                    break;
                case 4:
                    if (correctWord.Contains("ent"))
                    {
                        wrongWord = wrongWord.Replace("ent", "ant");
                    }
                    break;
                case 5:
                    if (correctWord.EndsWith("ance"))
                    {
                        wrongWord = wrongWord.Replace("ance", "ence");
                    }
                    break;
                case 6:
                    if (correctWord.Contains("ow"))
                    {
                        // Range with integer bounds excludes the maximum, so this picks 0, 1 or 2,
                        // one of three replacement spellings for "ow".
                        switch (UnityEngine.Random.Range(0, 3))
                        {
                            case 0:
                                wrongWord = wrongWord.Replace("ow", "ou");
                                break;
                            case 1:
                                wrongWord = wrongWord.Replace("ow", "au");
                                break;
                            default:
                                wrongWord = wrongWord.Replace("ow", "aw");
                                break;
                        }
                    }
                    break;
                case 7:
                    if (correctWord.Contains("en"))
                    {
                        wrongWord = wrongWord.Replace("en", "an");
                    }
                    break;
                case 8:
                    // The ff check skips words such as "offer", where replacing each f would give
                    // "ophpher".
                    if (correctWord.Contains("f") && !correctWord.Contains("ff"))
                    {
                        wrongWord = wrongWord.Replace("f", "ph");
                    }
                    break;
                case 9:
                    if (correctWord.Contains("ph"))
                    {
                        wrongWord = wrongWord.Replace("ph", "f");
                    }
                    break;
                case 10:
                    if (correctWord.Contains("ei"))
                    {
                        wrongWord = wrongWord.Replace("ei", "ie");
                    }
                    break;
                case 11:
                    if (correctWord.Contains("ie"))
                    {
                        wrongWord = wrongWord.Replace("ie", "i");
                    }
                    break;
                case 12:
                    if (correctWord.EndsWith("ear"))
                    {
                        wrongWord = wrongWord.Replace("ear", "iar");
                    }
                    break;
                case 13:
                    if (correctWord.EndsWith("qe"))
                    {
                        wrongWord = wrongWord.Replace("qe", "q");
                    }
                    break;
                case 14:
                    if (correctWord.EndsWith("ar"))
                    {
                        wrongWord = wrongWord.Replace("ar", "er");
                    }
                    break;
                case 16:
                    if (correctWord.EndsWith("ery"))
                    {
                        wrongWord = wrongWord.Replace("ery", "ary");
                    }
                    break;
                case 17:
                    if (correctWord.EndsWith("eur"))
                    {
                        wrongWord = wrongWord.Replace("eur", "er");
                    }
                    break;
                case 18:
                    if (InTheMiddle(correctWord, "ea"))
                    {
                        wrongWord = wrongWord.Replace("ea", "e");
                    }
                    break;
                case 19:
                    if (correctWord.EndsWith("ant"))
                    {
                        wrongWord = wrongWord.Replace("ant", "ent");
                    }
                    break;
                case 20:
                    if (correctWord.Contains("air"))
                    {
                        wrongWord = wrongWord.Replace("air", "ear");
                    }
                    break;
                case 21:
                    if (correctWord.EndsWith("ely"))
                    {
                        wrongWord = wrongWord.Replace("ely", "ly");
                    }
                    break;
                case 22:
                    if (InTheMiddle(correctWord, "sc"))
                    {
                        wrongWord = wrongWord.Replace("sc", "c");
                    }
                    break;
                case 23:
                    if (InTheMiddle(correctWord, "os"))
                    {
                        wrongWord = wrongWord.Replace("os", "ous");
                    }
                    break;
                case 24:
                    if (correctWord.Contains("ite"))
                    {
                        wrongWord = wrongWord.Replace("ite", "ate");
                    }
                    break;
                case 25:
                    if (correctWord.EndsWith("ee"))
                    {
                        wrongWord = wrongWord.Replace("ee", "y");
                    }
                    break;
                case 26:
                    if (correctWord.Contains("ck"))
                    {
                        wrongWord = wrongWord.Replace("ck", "k");
                    }
                    break;
                case 27:
                    if (correctWord.EndsWith("sy"))
                    {
                        wrongWord = wrongWord.Replace("sy", "cy");
                    }
                    break;
                case 28:
                    // Fires only one time in four even when the word has an i. It doubles the
                    // first i, so "wide" becomes "wiide".
                    if (correctWord.Contains("i") && UnityEngine.Random.Range(0, 4) == 0)
                    {
                        wrongWord = ReplaceFirstLetter(wrongWord, 'i', "ii");
                    }
                    break;
                case 29:
                    if(correctWord.Contains("nm"))
                    {
                        wrongWord = wrongWord.Replace("nm", "m");
                    }
                    break;
                case 30:
                    if (correctWord.EndsWith("ence"))
                    {
                        wrongWord = wrongWord.Replace("ence", "ance");
                    }
                    break;
                case 31:
                    if (correctWord.EndsWith("iar"))
                    {
                        wrongWord = wrongWord.Replace("iar", "ar");
                    }
                    break;
                case 32:
                    if (correctWord.EndsWith("oo"))
                    {
                        wrongWord = wrongWord.Replace("oo", "u");
                    }
                    break;
                case 34:
                    // A word starting with "fore" also starts with "for", so whichever of this
                    // case and the next is drawn first decides the change.
                    if (correctWord.StartsWith("fore"))
                    {
                        wrongWord = wrongWord.Replace("fore", "for");
                    }
                    break;
                case 35:
                    if (correctWord.StartsWith("for"))
                    {
                        // Even odds between adding a u and dropping the r: "forest" becomes
                        // "fourest" or "foest".
                        if (RandomBool())
                        {
                            wrongWord = wrongWord.Replace("for", "four");
                        }
                        else
                        {
                            wrongWord = wrongWord.Replace("for", "fo");
                        }
                    }
                    break;
                case 36:
                    if (correctWord.StartsWith("c"))
                    {
                        // The phonetic form decides how the initial c is respelled: a k sound
                        // gives k, an s sound gives s, and ʧ gives sh. Any other first sound
                        // leaves the word unchanged and the loop goes on. Example: "city", if its
                        // phonetic form starts with s, becomes "sity".
                        if (StartsWith(correctPhoneticWord, "k"))
                        {
                            wrongWord = ReplaceFirstLetter(wrongWord, 'c', "k");
                        }
                        else if (StartsWith(correctPhoneticWord, "s"))
                        {
                            wrongWord = ReplaceFirstLetter(wrongWord, 'c', "s");
                        }
                        else if (StartsWith(correctPhoneticWord, "ʧ"))
                        {
                            wrongWord = ReplaceFirstLetter(wrongWord, 'c', "sh");
                        }
                    }
                    break;
                case 37:
                    if (correctWord.StartsWith("fur"))
                    {
                        wrongWord = wrongWord.Replace("fur", "fu");
                    }
                    break;
                case 39:
                    if (InTheMiddle(correctWord, "mor"))
                    {
                        wrongWord = wrongWord.Replace("mor", "mour");
                    }
                    break;
                case 40:
                    if (correctWord.Contains("gua"))
                    {
                        wrongWord = wrongWord.Replace("gua", "gau");
                    }
                    break;
                case 41:
                    if (correctWord.EndsWith("ened"))
                    {
                        wrongWord = wrongWord.Replace("ened", "end");
                    }
                    break;
                case 42:
                    // Applies only when the phonetic form starts with ʤ; the first g is then
                    // replaced with j.
                    if (correctWord.StartsWith("g") && StartsWith(correctPhoneticWord, "ʤ"))
                    {
                        wrongWord = ReplaceFirstLetter(wrongWord, 'g', "j");
                    }
                    break;
                case 43:
                    if (InTheMiddle(correctWord, "nor"))
                    {
                        wrongWord = wrongWord.Replace("nor", "nour");
                    }
                    break;
                case 44:
                    // Applies only when the spelling starts with k but the phonetic form starts
                    // with n; that first k becomes n.
                    if (correctWord.StartsWith("k") && StartsWith(correctPhoneticWord, "n"))
                    {
                        wrongWord = ReplaceFirstLetter(wrongWord, 'k', "n");
                    }
                    break;
                case 45:
                    if (correctWord.EndsWith("ain"))
                    {
                        wrongWord = wrongWord.Replace("ain", "ane");
                    }
                    break;
                case 47:
                    if (correctWord.EndsWith("ane"))
                    {
                        wrongWord = wrongWord.Replace("ane", "ain");
                    }
                    break;
                case 48:
                    if (correctWord.Contains("dg"))
                    {
                        wrongWord = wrongWord.Replace("dg", "g");
                    }
                    break;
                case 49:
                    if (correctWord.Contains("hal"))
                    {
                        wrongWord = wrongWord.Replace("hal", "h");
                    }
                    break;
                case 50:
                    if (correctWord.EndsWith("cian"))
                    {
                        wrongWord = wrongWord.Replace("cian", "can");
                    }
                    break;
                case 51:
                    if (correctWord.EndsWith("ous"))
                    {
                        wrongWord = wrongWord.Replace("ous", "os");
                    }
                    break;
                case 52:
                    if (correctWord.EndsWith("ce"))
                    {
                        wrongWord = wrongWord.Replace("ce", "se");
                    }
                    break;
                case 53:
                    if (correctWord.Contains("cea"))
                    {
                        wrongWord = wrongWord.Replace("cea", "sha");
                    }
                    break;
                case 54:
                    if (correctWord.EndsWith("ost"))
                    {
                        wrongWord = wrongWord.Replace("ost", "oust");
                    }
                    break;
                case 56:
                    if (correctWord.Contains("au"))
                    {
                        wrongWord = wrongWord.Replace("au", "aw");
                    }
                    break;
                case 58:
                    if (correctWord.Contains("ean"))
                    {
                        wrongWord = wrongWord.Replace("ean", "in");
                    }
                    break;
                case 59:
                    if (correctWord.EndsWith("ly"))
                    {
                        wrongWord = wrongWord.Replace("ly", "ley");
                    }
                    break;
                case 60:
                    if (InTheMiddle(correctWord, "am"))
                    {
                        wrongWord = wrongWord.Replace("am", "em");
                    }
                    break;
                case 61:
                    if (correctWord.EndsWith("y"))
                    {
                        // EndsWith only gates the rule; every y in the word then becomes ie, so
                        // "party" becomes "partie".
                        wrongWord = wrongWord.Replace("y", "ie");
                    }
                    break;
                case 62:
                    if (correctWord.EndsWith("ough"))
                    {
                        wrongWord = wrongWord.Replace("ough", "uff");
                    }
                    break;
                case 64:
                    if (correctWord.Contains("is"))
                    {
                        wrongWord = wrongWord.Replace("is", "iz");
                    }
                    break;
                case 66:
                    if (correctWord.Contains("ait"))
                    {
                        wrongWord = wrongWord.Replace("ait", "eit");
                    }
                    break;
                case 67:
                    if(correctWord.EndsWith("ful"))
                    {
                        // Appends a letter instead of replacing one, turning "helpful" into
                        // "helpfull".
                        wrongWord = wrongWord + "l";
                    }
                    break;
                case 68:
                    if (correctWord.Contains("dd"))
                    {
                        wrongWord = wrongWord.Replace("dd", "d");
                    }
                    break;
                case 69:
                    if (correctWord.Contains("ey"))
                    {
                        wrongWord = wrongWord.Replace("ey", "ay");
                    }
                    break;
                case 70:
                    // Removes one letter of a doubled pair, if the word has one.
                    HandleDoubleLetters();
                    break;
            }
        }
        // Reached when no rule changed the word in all 100 passes. A word shorter than two letters
        // has no pair to swap and is returned unchanged.
        if(correctWord == wrongWord && correctWord.Length >= 2)
        {
            UnityEngine.Debug.Log("letter swap");
            // The upper bound is exclusive, so i runs from 0 to Length - 2 and i + 1 is always a
            // valid index. Example: "hello" with i = 1 gives "h" + "l" + "e" + "lo", which is
            // "hlelo".
            int i = UnityEngine.Random.Range(0, correctWord.Length - 1);
            wrongWord = wrongWord.Substring(0, i) + wrongWord[i+1] + wrongWord[i] + wrongWord.Substring(i+2, wrongWord.Length-i-2);
        }
        UnityEngine.Debug.Log("Mod: " + correctWord + " -> " + wrongWord);
        return wrongWord;
    }

    private bool RandomBool()
    {
        // Integer Range excludes 2, so the result is 0 or 1 and true has even odds.
        return UnityEngine.Random.Range(0, 2) > 0;
    }

    /// <summary>
    /// Shuffles the list in place with Fisher-Yates, swapping each position, from the end down to
    /// 1, with a random position at or before it.
    /// </summary>
    void ShuffleModCases(List<int> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rand.Next(n + 1);
            int temp = list[k];
            list[k] = list[n];
            list[n] = temp;
        }
    }

    void HandleDoubleLetters()
    {
        List<int> indexes = new List<int>();
        // Records the start of each pair of equal adjacent characters. A run such as "ooo" yields
        // two overlapping pairs, at 0 and 1.
        for(int i = 0; i < correctWord.Length-1; i++)
        {
            if(correctWord[i] == correctWord[i+1])
            {
                indexes.Add(i);
                // write no return statement because I want to check if the next pair of doubles is already in the list
            }
        }
        if(indexes.Count > 0)
        {
            // Picks one pair at random and drops its first character from wrongWord. Example:
            // "coffee" has pairs at 2 and 4; choosing 4 gives "coffe".
            int index = indexes[UnityEngine.Random.Range(0, indexes.Count)];
            wrongWord = wrongWord.Substring(0, index) + wrongWord.Substring(index+1, wrongWord.Length - index - 1);
        }
    }
    /// <summary>
    /// True only when substr occurs and the word neither starts nor ends with it. "sea" fails for
    /// "ea" because it ends with it, while "bead" passes.
    /// </summary>
    bool InTheMiddle(string word, string substr)
    {
        return word.Contains(substr) && !word.StartsWith(substr) && !word.EndsWith(substr);
    }

    // To determine if the first phonem is the same to the letter because occasionally the first phonem might be an accent mark
    bool StartsWith(string word, string substring)
    {
        // close because the phonetic words have accent ['] marks at the beginning
        while (word.Contains("ˈ"))
        {
            // Strips every primary stress mark, one at a time, and the loop below does the same
            // for secondary marks, so the comparison starts at the first real sound. Example:
            // "ˈsɪti" is compared as "sɪti".
            word = ReplaceFirstLetter(word, 'ˈ', String.Empty);
        }
        while(word.Contains("ˌ"))
        {
            word = ReplaceFirstLetter(word, 'ˌ', String.Empty);
        }
        return word.StartsWith(substring);
    }

    string ReplaceFirstLetter(string word, char letterOut, string letterIn)
    {
        // The letter must occur in word: otherwise IndexOf gives -1 and Remove throws. Callers
        // check first with Contains, StartsWith or the stress-mark loops. Only the first
        // occurrence is replaced.
        int i = word.IndexOf(letterOut);
        word = word.Remove(i, 1);
        word = word.Insert(i, letterIn);
        return word;
    }

    bool HasEIOrYAfter(string word, char letter)
    {
        // Looks only at the first occurrence of letter. A letter in last position has nothing
        // after it and gives false; otherwise the result is true when the next letter is e, i, y
        // or h.
        if(word.IndexOf(letter) == word.Length-1)
        {
            return false;
        }
        char nextLetter = word[word.IndexOf(letter) + 1];
        if(nextLetter.Equals('e') || nextLetter.Equals('i') || nextLetter.Equals('y') || nextLetter.Equals('h'))
        {
            return true;
        } else
        {
            return false;
        }
    }
}
