using MUtility;
using System;
using UnityEngine;

/// <summary>
/// Board holding the answer words of a level; lays them out in columns or as a crossword, checks
/// guesses, reveals hints and drives show, hide, shake and stamp animations through its Animator.
/// </summary>
public class Board : MonoBehaviour
{
    /// <summary>
    /// Result of TestWords: the chosen column count, rows per column, per-column widths in letters
    /// and the scoring figures of the chosen layout.
    /// </summary>
    private struct BestWordFit
    {
        public int count;
        public int column;
        public int row;
        public int width;
        public int width0;
        public int width1;
        public int width2;
        public int width3;
        public int height;
        public int size;
        public int delta;
        public int blanks;
        public int spaces;
    }
    public enum WordCheckResult
    {
        Valid,
        ValidPartially,
        Invalid,
        Repeat,
        Diploma,
        None
    }
    public BoardSpecial boardSpecial;
    public WordText wordText;
    public GameObject wordPod;
    public BoardWord boardWordPrefab;
    public AudioClip soundShow;
    public AudioClip soundStamp;
    private bool isEnabled;
    private int showWordIndex;
    private int hideWordIndex;
    private int newLetter;
    private Board.BestWordFit bestWordFit;
    private bool isTestCoins;
    public bool IsEnabled
    {
        get
        {
            return this.isEnabled;
        }
    }
    public void Reset()
    {
        base.CancelInvoke("ShowInvoke");
        base.CancelInvoke("HideInvoke");
        base.CancelInvoke("ShowWordsInvoke");
        base.CancelInvoke("HideWordsInvoke");
        base.CancelInvoke("PassTestInvoke");
        base.CancelInvoke("FailTestInvoke");
        this.boardSpecial.Reset();
        this.wordText.Reset();
        Animator animator = base.gameObject.GetComponent<Animator>();
        animator.ResetTrigger("Show");
        animator.ResetTrigger("Hide");
        animator.ResetTrigger("Shuffle");
        animator.ResetTrigger("Shake");
        animator.ResetTrigger("Stamp");
        animator.Play("Init");
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            UnityEngine.Object.Destroy(boardWords[i].gameObject);
        }
        this.isEnabled = false;
        this.showWordIndex = -1;
        this.hideWordIndex = -1;
        this.newLetter = 0;
        this.bestWordFit.count = 0;
        this.bestWordFit.column = 0;
        this.bestWordFit.row = 0;
        this.bestWordFit.width = 0;
        this.bestWordFit.width0 = 0;
        this.bestWordFit.width1 = 0;
        this.bestWordFit.width2 = 0;
        this.bestWordFit.width3 = 0;
        this.bestWordFit.height = 0;
        this.bestWordFit.size = 0;
        this.bestWordFit.delta = 0;
        this.bestWordFit.blanks = 0;
        this.bestWordFit.spaces = 0;
        this.isTestCoins = false;
    }
    public void Enable()
    {
        this.isEnabled = true;
    }
    public void Disable()
    {
        this.isEnabled = false;
    }
    public void SetConference(int aConferenceIndex)
    {
        this.wordText.SetConference(aConferenceIndex);
    }
    public void SetType(LevelType aType)
    {
        if (aType == LevelType.SpecialVersion1 || aType == LevelType.SpecialVersion2)
        {
            this.boardSpecial.gameObject.SetActive(true);
            this.boardSpecial.SetType(aType);
        }
        else
        {
            this.boardSpecial.gameObject.SetActive(false);
        }
        this.wordText.SetSpecial(aType == LevelType.SpecialVersion1 || aType == LevelType.SpecialVersion2);
    }
    public void ResetWords()
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            UnityEngine.Object.Destroy(boardWords[i].gameObject);
        }
    }
    public void ClearWords()
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            boardWords[i].Clear();
        }
    }
    public void RestoreSpecialCoins(int aWordIndex)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            if (boardWords[i].Index == aWordIndex)
            {
                boardWords[i].RestoreSpecialCoins();
            }
        }
    }
    public void ResetWordText()
    {
        this.wordText.Reset();
    }
    public void SetWordsPuzzle(System.Collections.Generic.List<SingleWord> aWords, string aPackName, bool aIsLevelComplete, LevelType aLevelType, int aSpecialLevelIndex, int aSpecialLevelMax, int aConferenceIndex)
    {
        this.TestWords(aWords);
        this.AddWords(aWords, aIsLevelComplete, aLevelType, -1, false, aConferenceIndex);
        if (aLevelType == LevelType.SpecialVersion1)
        {
            this.boardSpecial.SetTicks(aSpecialLevelMax + 1);
            this.boardSpecial.SetRoundText(-1);
        }
        else if (aLevelType == LevelType.SpecialVersion2)
        {
            this.boardSpecial.SetRoundText(1);
        }
        if (aLevelType == LevelType.SpecialVersion1 || aLevelType == LevelType.SpecialVersion2)
        {
            this.boardSpecial.SetTitle(aPackName, aLevelType);
        }
    }
    /// <summary>
    /// Lays out a crossword from start cells in 94-unit squares and links letters that share a
    /// crossing cell.
    /// </summary>
    public void SetWordsCrossword(Level aLevel, int aConferenceIndex)
    {
        float num = 0f;
        float num2 = 100f;
        float num3 = 640f;
        float num4 = 540f;
        float num5 = 94f;
        float num6 = -94f;
        float num7 = (float)(aLevel.crosswordSize.x + 1) * num5;
        float num8 = (float)(aLevel.crosswordSize.y + 1) * -num6;
        float num9 = num3 / num7;
        float num10 = num4 / num8;
        // Fit the grid (one cell of margin) into 640 by 540 units, never enlarging past 1.
        float num11 = (num9 <= num10) ? num9 : num10;
        if (num11 >= 1f)
        {
            num11 = 1f;
        }
        bool flag = false;
        // Two passes: vertical words first, then horizontal ones, so horizontal words are added
        // later in the hierarchy.
        for (int i = 0; i < 2; i++)
        {
            foreach (SingleWord current in aLevel.words)
            {
                if (flag == current.isHorizontal)
                {
                    BoardWord boardWord = UnityEngine.Object.Instantiate<BoardWord>(this.boardWordPrefab, this.wordPod.transform);
                    boardWord.transform.localPosition = new Vector3(((float)current.startLocation.x + 0.5f) * num5, ((float)current.startLocation.y + 0.5f) * num6, 0f);
                    boardWord.Set(current, aLevel.completed, (!current.isHorizontal) ? 0f : num5, (!current.isHorizontal) ? num6 : 0f, num11, aLevel.type, aConferenceIndex);
                }
            }
            flag = !flag;
        }
        this.wordPod.transform.localScale = new Vector3(num11, num11, 1f);
        this.wordPod.transform.localPosition = new Vector3(num - num7 * num11 * 0.5f, num2 + num8 * num11 * 0.5f, 0f);
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int j = 0; j < boardWords.Length; j++)
        {
            BoardLetter[] boardLetters = boardWords[j].GetComponentsInChildren<BoardLetter>();
            for (int k = 0; k < boardLetters.Length; k++)
            {
                // Letters with the same non-blank CrossKey sit on the same cell; each unlinked one
                // is paired once with another unlinked letter.
                if (boardLetters[k].CrossFriend == null && boardLetters[k].CrossKey != ' ')
                {
                    for (int l = 0; l < boardWords.Length; l++)
                    {
                        BoardLetter[] otherLetters = boardWords[l].GetComponentsInChildren<BoardLetter>();
                        for (int m = 0; m < otherLetters.Length; m++)
                        {
                            if (otherLetters[m].CrossFriend == null && otherLetters[m].CrossKey != ' ' && boardLetters[k] != otherLetters[m] && boardLetters[k].CrossKey == otherLetters[m].CrossKey)
                            {
                                boardLetters[k].CrossFriend = otherLetters[m];
                                otherLetters[m].CrossFriend = boardLetters[k];
                                boardLetters[k].Type = BoardLetter.LetterType.Normal;
                                otherLetters[m].Type = BoardLetter.LetterType.Normal;
                                // A crossing cell is visible if either word had it revealed, so
                                // both words agree before the completion checks.
                                if (boardLetters[k].IsLetterVisible)
                                {
                                    otherLetters[m].IsLetterVisible = true;
                                }
                                if (otherLetters[m].IsLetterVisible)
                                {
                                    boardLetters[k].IsLetterVisible = true;
                                }
                                boardWords[j].CheckComplete(false);
                                boardWords[l].CheckComplete(false);
                                // The partner's pod is disabled so the shared cell shows a single
                                // letter.
                                otherLetters[m].DisablePod();
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Re-lays out only the words of one special round, moving the existing objects rather than
    /// creating new ones.
    /// </summary>
    public void RecalculateWords(System.Collections.Generic.List<SingleWord> aWords, LevelType aLevelType, int aSpecialLevelIndex)
    {
        System.Collections.Generic.List<SingleWord> list = new System.Collections.Generic.List<SingleWord>();
        foreach (SingleWord current in aWords)
        {
            if (current.index == aSpecialLevelIndex)
            {
                list.Add(current);
            }
        }
        this.TestWords(list);
        this.AddWords(null, false, aLevelType, aSpecialLevelIndex, true, -1);
    }
    private void TestWords(System.Collections.Generic.List<SingleWord> aWords)
    {
        this.bestWordFit.count = aWords.Count;
        this.bestWordFit.column = 0;
        this.bestWordFit.row = 0;
        this.bestWordFit.width = 0;
        this.bestWordFit.width0 = 0;
        this.bestWordFit.width1 = 0;
        this.bestWordFit.width2 = 0;
        this.bestWordFit.width3 = 0;
        this.bestWordFit.height = 0;
        // Start the scores at int.MaxValue so the first candidate with a higher column count
        // always wins.
        this.bestWordFit.size = 2147483647;
        this.bestWordFit.delta = 2147483647;
        this.bestWordFit.blanks = 2147483647;
        this.bestWordFit.spaces = 2147483647;
        int count = aWords.Count;
        int num = 1;
        // Column count grows with the word total: 1 column below 5 words, 2 below 15, 3 below 32,
        // otherwise 4.
        int num2 = (aWords.Count < 5) ? 1 : ((aWords.Count < 15) ? 2 : ((aWords.Count < 32) ? 3 : 4));
        for (int i = num; i <= num2; i++)
        {
            // Row range for i columns runs from ceil(count/i) up to ceil(count/(i-1) - 1), so i
            // columns stay fuller than i-1 would be. Example: 10 words, i=2 gives rows 5 to 9.
            int num3 = Mathf.CeilToInt((float)count * 1f / (float)i);
            int num4 = (i == 1) ? count : Mathf.CeilToInt((float)count * 1f / (float)(i - 1) - 1f);
            // With few words the lower bound can exceed the upper; clamp so at least one row count
            // is tried.
            if (num3 > num4)
            {
                num3 = num4;
            }
            for (int j = num3; j <= num4; j++)
            {
                int num5 = 0;
                int num6 = 0;
                int num7 = 0;
                int num8 = 0;
                int num9 = 0;
                int num10 = 0;
                int num11 = 0;
                int num12 = 0;
                int num13 = 0;
                int num14 = 0;
                // Words fill column by column: column c holds words c*j .. c*j+j-1, and each
                // column width is its longest word.
                for (int k = 0; k < j; k++)
                {
                    int num15 = (i >= 1 && k < count) ? aWords[k].word.Length : 0;
                    if (num15 > num6)
                    {
                        num6 = num15;
                    }
                    int num16 = (i >= 2 && k + j < count) ? aWords[k + j].word.Length : 0;
                    if (num16 > num7)
                    {
                        num7 = num16;
                    }
                    int num17 = (i >= 3 && k + j * 2 < count) ? aWords[k + j * 2].word.Length : 0;
                    if (num17 > num8)
                    {
                        num8 = num17;
                    }
                    int num18 = (i >= 4 && k + j * 3 < count) ? aWords[k + j * 3].word.Length : 0;
                    if (num18 > num9)
                    {
                        num9 = num18;
                    }
                }
                num5 = num6 + num7 + num8 + num9;
                num10 = j;
                num11 = num5 * num10;
                num12 = Math.Abs(num5 - num10);
                // blanks counts unused cells only beside real words.
                for (int l = 0; l < j; l++)
                {
                    num13 += ((i >= 1 && l < count) ? (num6 - aWords[l].word.Length) : 0);
                    num13 += ((i >= 2 && l + j < count) ? (num7 - aWords[l + j].word.Length) : 0);
                    num13 += ((i >= 3 && l + j * 2 < count) ? (num8 - aWords[l + j * 2].word.Length) : 0);
                    num13 += ((i >= 4 && l + j * 3 < count) ? (num9 - aWords[l + j * 3].word.Length) : 0);
                }
                // spaces also counts a fully empty slot as a whole column-width of empty cells, so
                // layouts with short last columns score worse.
                for (int m = 0; m < j; m++)
                {
                    num14 += ((i >= 1 && m < count) ? (num6 - aWords[m].word.Length) : num6);
                    num14 += ((i >= 2 && m + j < count) ? (num7 - aWords[m + j].word.Length) : num7);
                    num14 += ((i >= 3 && m + j * 2 < count) ? (num8 - aWords[m + j * 2].word.Length) : num8);
                    num14 += ((i >= 4 && m + j * 3 < count) ? (num9 - aWords[m + j * 3].word.Length) : num9);
                }
                // Prefer more columns first; among equal column counts, the fewest spaces wins,
                // and on a tie the later (taller) candidate replaces the earlier one because of
                // the <=.
                if (i > this.bestWordFit.column || (i == this.bestWordFit.column && num14 <= this.bestWordFit.spaces))
                {
                    this.bestWordFit.column = i;
                    this.bestWordFit.row = j;
                    this.bestWordFit.width = num5;
                    this.bestWordFit.width0 = num6;
                    this.bestWordFit.width1 = num7;
                    this.bestWordFit.width2 = num8;
                    this.bestWordFit.width3 = num9;
                    this.bestWordFit.height = num10;
                    this.bestWordFit.size = num11;
                    this.bestWordFit.delta = num12;
                    this.bestWordFit.blanks = num13;
                    this.bestWordFit.spaces = num14;
                }
            }
        }
    }
    /// <summary>
    /// Places words in the columns chosen by TestWords, so TestWords must run first. With
    /// aIsRecalculate, existing words of aSpecialLevelIndex are moved instead of new ones being
    /// created, and aWords may be null.
    /// </summary>
    private void AddWords(System.Collections.Generic.List<SingleWord> aWords, bool aIsLevelComplete, LevelType aLevelType, int aSpecialLevelIndex, bool aIsRecalculate, int aConferenceIndex)
    {
        float num = 0f;
        // Available area and vertical centre differ per level type; special levels leave room for
        // the special header.
        float num2 = (aLevelType == LevelType.Normal) ? 100f : ((aLevelType == LevelType.SpecialVersion1) ? 95f : 124f);
        float num3 = (aLevelType == LevelType.Normal) ? 640f : ((aLevelType == LevelType.SpecialVersion1) ? 620f : 620f);
        float num4 = (aLevelType == LevelType.Normal) ? 540f : ((aLevelType == LevelType.SpecialVersion1) ? 448f : 390f);
        float num5 = 94f;
        float num6 = -100f;
        float num7 = 26f;
        float num8 = 0f;
        if (this.bestWordFit.column == 4)
        {
            // Total width is all column widths in cells of 94 units plus a 26-unit gap before,
            // between and after the columns (columns + 1 gaps).
            num8 = (float)this.bestWordFit.width0 * num5 + (float)this.bestWordFit.width1 * num5 + (float)this.bestWordFit.width2 * num5 + (float)this.bestWordFit.width3 * num5 + num7 * 5f;
        }
        else if (this.bestWordFit.column == 3)
        {
            num8 = (float)this.bestWordFit.width0 * num5 + (float)this.bestWordFit.width1 * num5 + (float)this.bestWordFit.width2 * num5 + num7 * 4f;
        }
        else if (this.bestWordFit.column == 2)
        {
            num8 = (float)this.bestWordFit.width0 * num5 + (float)this.bestWordFit.width1 * num5 + num7 * 3f;
        }
        else if (this.bestWordFit.column == 1)
        {
            num8 = (float)this.bestWordFit.width0 * num5 + num7 * 2f;
        }
        // Height in units: rows times 100.
        float num9 = (float)this.bestWordFit.height * -num6;
        float num10 = num3 / num8;
        float num11 = num4 / num9;
        // Scale to fit the tighter of the width and height limits, never enlarging past 1.
        float num12 = (num10 <= num11) ? num10 : num11;
        if (num12 >= 1f)
        {
            num12 = 1f;
        }
        // Row spacing factor. Example: height ratio 1.2 and width-bound scale 0.8 give 1.5,
        // spreading rows to fill the spare height; when height is the limit it is 1.
        float num13 = num11 / num12;
        int num14 = 0;
        for (int i = 0; i < this.bestWordFit.column; i++)
        {
            // Left edge of column i: the first gap, then each earlier column's width plus a gap.
            float num15 = (float)((i == 0) ? ((float)1 * num7) : ((i == 1) ? ((float)this.bestWordFit.width0 * num5 + num7 * 2f) : ((i == 2) ? ((float)this.bestWordFit.width0 * num5 + (float)this.bestWordFit.width1 * num5 + num7 * 3f) : ((float)this.bestWordFit.width0 * num5 + (float)this.bestWordFit.width1 * num5 + (float)this.bestWordFit.width2 * num5 + num7 * 4f))));
            for (int j = 0; j < this.bestWordFit.row; j++)
            {
                // Skip slots past the word count, since the last column may be short.
                if (i * this.bestWordFit.row + j < this.bestWordFit.count)
                {
                    if (aIsRecalculate)
                    {
                        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
                        for (int k = 0; k < boardWords.Length; k++)
                        {
                            BoardWord boardWord = boardWords[k];
                            // IsRecalculated marks a word already moved, so each pass moves the
                            // next unmoved word of that index.
                            if (boardWord.Index == aSpecialLevelIndex && !boardWord.IsRecalculated)
                            {
                                boardWord.IsRecalculated = true;
                                boardWord.transform.localPosition = new Vector3(num15 + num5 * 0.5f, (float)j * num6 * num13 + num6 * 0.5f * num13, 0f);
                                break;
                            }
                        }
                    }
                    else
                    {
                        BoardWord boardWord2 = UnityEngine.Object.Instantiate<BoardWord>(this.boardWordPrefab, this.wordPod.transform);
                        boardWord2.transform.localPosition = new Vector3(num15 + num5 * 0.5f, (float)j * num6 * num13 + num6 * 0.5f * num13, 0f);
                        boardWord2.Set(aWords[num14], aIsLevelComplete, num5, 0f, num12, aLevelType, aConferenceIndex);
                        num14++;
                    }
                }
            }
        }
        this.wordPod.transform.localScale = new Vector3(num12, num12, 1f);
        // Centre the pod horizontally around x=0 and vertically around num2, using the same row
        // spacing factor as the rows.
        this.wordPod.transform.localPosition = new Vector3(num - num8 * num12 * 0.5f, num2 + num9 * num12 * 0.5f * num13, 0f);
    }
    public void SetWord(string aWord, int aSpecialLevelIndex)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            if (boardWords[i].Index == aSpecialLevelIndex)
            {
                boardWords[i].Word = aWord;
            }
        }
    }
    public void Show(float aDelay = 0f)
    {
        base.Invoke("ShowInvoke", aDelay);
    }
    private void ShowInvoke()
    {
        if (base.isActiveAndEnabled)
        {
            Animator animator = base.gameObject.GetComponent<Animator>();
            animator.SetTrigger("Show");
            ELSingleton<AudioManager>.Instance.PlaySfx(this.soundShow);
        }
    }
    public void Hide(float aDelay = 0f)
    {
        base.Invoke("HideInvoke", aDelay);
    }
    private void HideInvoke()
    {
        if (base.isActiveAndEnabled)
        {
            Animator animator = base.gameObject.GetComponent<Animator>();
            animator.SetTrigger("Hide");
            ParticleSystem[] particleSystems = base.gameObject.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particleSystems.Length; i++)
            {
                ParticleSystem particleSystem = particleSystems[i];
                particleSystem.Stop();
                particleSystem.Clear();
            }
        }
    }
    public void Shuffle()
    {
        Animator animator = base.gameObject.GetComponent<Animator>();
        animator.SetTrigger("Shuffle");
    }
    public void Shake()
    {
        Animator animator = base.gameObject.GetComponent<Animator>();
        animator.SetTrigger("Shake");
    }
    public void ShowWords(float aDelay = 0f, int aWordIndex = -1, int aNewLetter = 0)
    {
        this.showWordIndex = aWordIndex;
        this.newLetter = aNewLetter;
        base.Invoke("ShowWordsInvoke", aDelay);
    }
    private void ShowWordsInvoke()
    {
        if (base.isActiveAndEnabled)
        {
            BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
            float num = 0f;
            for (int i = 0; i < boardWords.Length; i++)
            {
                if (this.showWordIndex == -1 || boardWords[i].Index == this.showWordIndex)
                {
                    boardWords[i].Show(this.newLetter, num);
                    num += 0.05f;
                }
            }
        }
    }
    public void HideWords(float aDelay = 0f, int aWordIndex = -1)
    {
        this.hideWordIndex = aWordIndex;
        base.Invoke("HideWordsInvoke", aDelay);
    }
    private void HideWordsInvoke()
    {
        if (base.isActiveAndEnabled)
        {
            BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
            for (int i = 0; i < boardWords.Length; i++)
            {
                if (this.hideWordIndex == -1 || boardWords[i].Index == this.hideWordIndex)
                {
                    boardWords[i].Hide(0f);
                }
            }
        }
    }
    public bool IsComplete(int aWordIndex = -1)
    {
        bool result = true;
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            if (aWordIndex == -1 || boardWords[i].Index == aWordIndex)
            {
                if (!boardWords[i].IsComplete)
                {
                    result = false;
                    break;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Empty input returns None. In normal levels a guess matching an answer (case-insensitive)
    /// returns Valid, or Repeat if already found; otherwise the dictionary decides between Repeat,
    /// Diploma and Invalid.
    /// </summary>
    public Board.WordCheckResult CheckWord(string aWord, LevelType aLevelType, int aWordIndex, bool aIsDiploma)
    {
        if (string.Equals(string.Empty, aWord))
        {
            return Board.WordCheckResult.None;
        }
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        if (aLevelType != LevelType.SpecialVersion1 && aLevelType != LevelType.SpecialVersion2)
        {
            for (int i = 0; i < boardWords.Length; i++)
            {
                if (aWordIndex == -1 || boardWords[i].Index == aWordIndex)
                {
                    if (string.Equals(boardWords[i].Word.ToUpper(), aWord.ToUpper()))
                    {
                        if (boardWords[i].IsComplete)
                        {
                            boardWords[i].PopLetters(0f);
                            return Board.WordCheckResult.Repeat;
                        }
                        boardWords[i].UnlockLettersAll();
                        boardWords[i].ShowLetters(aWord.Length);
                        boardWords[i].CheckComplete(true);
                        return Board.WordCheckResult.Valid;
                    }
                }
            }
        }
        if (ELSingleton<DictionarySettings>.Instance.CheckWord(aWord.ToLower()))
        {
            // A dictionary word that is not an answer counts only as a bonus (Diploma) word, and
            // only once per level.
            if (aWordIndex == -1)
            {
                if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsWordUsedInCurrentLevel(aWord.ToLower()))
                {
                    return Board.WordCheckResult.Repeat;
                }
                if (aIsDiploma)
                {
                    ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.AddWordUsedInCurrentLevel(aWord.ToLower());
                    return Board.WordCheckResult.Diploma;
                }
                return Board.WordCheckResult.Invalid;
            }
            else if (aLevelType == LevelType.SpecialVersion1 || aLevelType == LevelType.SpecialVersion2)
            {
                // In special levels any dictionary word of the answer's length fills the slot at
                // aWordIndex, which is used as a position in the child list, not as the Index
                // property.
                if (aWordIndex < boardWords.Length && boardWords[aWordIndex].Word.Length == aWord.Length)
                {
                    boardWords[aWordIndex].UpdateLetters(aWord, true);
                    boardWords[aWordIndex].UnlockLettersAll();
                    boardWords[aWordIndex].ShowLetters(aWord.Length);
                    boardWords[aWordIndex].CheckComplete(true);
                    return Board.WordCheckResult.Valid;
                }
                return Board.WordCheckResult.Invalid;
            }
        }
        return Board.WordCheckResult.Invalid;
    }
    public Vector2 GetWordPosition(string aWord)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            if (string.Equals(boardWords[i].Word.ToUpper(), aWord.ToUpper()))
            {
                // X is the midpoint between the first and last letter of the word, in this board's
                // parent space; Y is the word's row.
                float x = (base.transform.localPosition.x + this.wordPod.transform.localPosition.x + boardWords[i].transform.localPosition.x * this.wordPod.transform.localScale.x + (base.transform.localPosition.x + this.wordPod.transform.localPosition.x + (boardWords[i].transform.localPosition.x + 94f * (float)(aWord.Length - 1)) * this.wordPod.transform.localScale.x)) / 2f;
                float y = base.transform.localPosition.y + this.wordPod.transform.localPosition.y + boardWords[i].transform.localPosition.y * this.wordPod.transform.localScale.y;
                return new Vector2(x, y);
            }
        }
        return new Vector2(0f, 0f);
    }
    public void ClickWord(string aWord)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            if (string.Equals(boardWords[i].Word.ToUpper(), aWord.ToUpper()))
            {
                boardWords[i].Clicked();
                break;
            }
        }
    }
    public void UnclickWord(string aWord)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            if (string.Equals(boardWords[i].Word.ToUpper(), aWord.ToUpper()))
            {
                boardWords[i].Unclicked();
                break;
            }
        }
    }
    public bool Hint(int aWordIndex)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        // Start from a random word and wrap around so repeated hints are spread across words.
        int num = UnityEngine.Random.Range(0, boardWords.Length);
        for (int i = 0; i < boardWords.Length; i++)
        {
            int num2 = (num + i) % boardWords.Length;
            if (boardWords[num2].Index == aWordIndex && boardWords[num2].Hint(null, false, 0f))
            {
                boardWords[num2].UpdateLetters(boardWords[num2].Word, false);
                boardWords[num2].CheckComplete(true);
                BoardLetter[] boardLetters = boardWords[num2].GetComponentsInChildren<BoardLetter>();
                for (int j = 0; j < boardLetters.Length; j++)
                {
                    if (boardLetters[j].CrossFriend != null)
                    {
                        // A revealed crossing letter may finish the crossing word too, so that
                        // word is checked as well.
                        boardLetters[j].CrossFriend.Word.CheckComplete(true);
                    }
                }
                return true;
            }
        }
        return false;
    }
    public bool Hint(BoardWord aWord)
    {
        if (aWord != null && aWord.Hint(null, false, 0f))
        {
            aWord.UpdateLetters(aWord.Word, false);
            aWord.CheckComplete(true);
            BoardLetter[] boardLetters = aWord.GetComponentsInChildren<BoardLetter>();
            for (int i = 0; i < boardLetters.Length; i++)
            {
                if (boardLetters[i].CrossFriend != null)
                {
                    boardLetters[i].CrossFriend.Word.CheckComplete(true);
                }
            }
            return true;
        }
        return false;
    }
    public bool HintAll(BoardWord aWord)
    {
        bool result = false;
        if (aWord != null)
        {
            float num = 0f;
            // Loops until the word is complete; each revealed letter is delayed 0.2 s more than
            // the previous one.
            while (true)
            {
                if (aWord.Hint(null, false, num))
                {
                    aWord.UpdateLetters(aWord.Word, false);
                    aWord.CheckComplete(true);
                    BoardLetter[] boardLetters = aWord.GetComponentsInChildren<BoardLetter>();
                    for (int i = 0; i < boardLetters.Length; i++)
                    {
                        if (boardLetters[i].CrossFriend != null)
                        {
                            boardLetters[i].CrossFriend.Word.CheckComplete(true);
                        }
                    }
                    result = true;
                    num += 0.2f;
                }
                if (aWord.IsComplete)
                {
                    break;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// With aIsTest nothing changes; it only reports whether some word could take a hint for
    /// aLetter.
    /// </summary>
    public bool Hint(string aLetter, bool aIsTest = false)
    {
        bool result = false;
        if (aLetter != null)
        {
            float num = 0f;
            BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
            for (int i = 0; i < boardWords.Length; i++)
            {
                if (boardWords[i].Hint(aLetter, aIsTest, num))
                {
                    if (!aIsTest)
                    {
                        boardWords[i].UpdateLetters(boardWords[i].Word, false);
                        boardWords[i].CheckComplete(true);
                        BoardLetter[] boardLetters = boardWords[i].GetComponentsInChildren<BoardLetter>();
                        for (int j = 0; j < boardLetters.Length; j++)
                        {
                            if (boardLetters[j].CrossFriend != null)
                            {
                                boardLetters[j].CrossFriend.Word.CheckComplete(true);
                            }
                        }
                        num += 0.2f;
                    }
                    result = true;
                }
            }
        }
        return result;
    }
    public bool Hint(BoardWord aWord, BoardLetter aLetter)
    {
        bool result = false;
        if (aWord != null && aLetter != null)
        {
            BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
            for (int i = 0; i < boardWords.Length; i++)
            {
                if (aWord == boardWords[i] && boardWords[i].Hint(aLetter))
                {
                    boardWords[i].UpdateLetters(boardWords[i].Word, false);
                    boardWords[i].CheckComplete(true);
                    BoardLetter[] boardLetters = boardWords[i].GetComponentsInChildren<BoardLetter>();
                    for (int j = 0; j < boardLetters.Length; j++)
                    {
                        if (boardLetters[j].CrossFriend != null)
                        {
                            boardLetters[j].CrossFriend.Word.CheckComplete(true);
                        }
                    }
                    result = true;
                }
            }
        }
        return result;
    }
    public float PopLettersComplete(float aDelay = 0f)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            boardWords[i].PopLetters(aDelay);
            // Each word pops 0.1 s after the previous; the return value is the delay after the
            // last word.
            aDelay += 0.1f;
        }
        return aDelay;
    }
    public void PassTick(int aTickIndex, float aDelay)
    {
        this.boardSpecial.PassTick(aTickIndex, aDelay);
    }
    public void UpdateRoundText(int aRound)
    {
        // Rounds are shown counting from 1.
        this.boardSpecial.UpdateRoundText(aRound + 1);
    }
    public void PassTest(bool aIsWithCoins, float aDelay = 0f)
    {
        // Stored for ReleaseCoins, which runs later from the stamp animation.
        this.isTestCoins = aIsWithCoins;
        base.Invoke("PassTestInvoke", aDelay);
    }
    private void PassTestInvoke()
    {
        if (base.isActiveAndEnabled)
        {
            this.boardSpecial.stamp.SetActive(true);
            Animator animator = base.gameObject.GetComponent<Animator>();
            animator.SetTrigger("Stamp");
        }
    }
    public void ShowSpecialTitle(float aDelay = 0f)
    {
        this.boardSpecial.ShowTitle(aDelay);
    }
    public void ShowSpecialWelcome(float aDelay = 0f)
    {
        this.boardSpecial.ShowWelcome(aDelay);
    }
    public void HideSpecialWelcome(float aDelay = 0f)
    {
        this.boardSpecial.HideWelcome(aDelay);
    }
    public void ShowSpecialRoundText(float aDelay = 0f)
    {
        this.boardSpecial.ShowRoundText(aDelay);
    }
    public void ShowSpecialSumUpText(int aCoins, float aDelay = 0f)
    {
        this.boardSpecial.ShowSumUpText(aCoins, aDelay);
    }
    public void ShowSpecialTicks(float aDelay = 0f)
    {
        this.boardSpecial.ShowTicks(aDelay);
    }
    /// <summary>
    /// Called from the stamp animation, as are ReleaseCoins, StampHasHidden and StampSound.
    /// </summary>
    private void ShowStamp()
    {
        this.boardSpecial.testPassed.SetActive(true);
    }
    private void ReleaseCoins()
    {
        // Coins fly only when the pass carries coins and the game window reports a positive
        // amount.
        if (this.isTestCoins && ELSingleton<GameWindow>.Instance.InfoGetCoins() > 0)
        {
            ELSingleton<GameWindow>.Instance.coinPod.ReleaseCoinsRadial(ELSingleton<GameWindow>.Instance.InfoGetCoins(), this.boardSpecial.coinStart.transform.position, ELSingleton<GameWindow>.Instance.scoreButton.coinTarget.transform.position, 1f, 1.8f, 1.8f, false, 0f);
        }
    }
    private void StampHasHidden()
    {
        this.boardSpecial.stamp.SetActive(false);
    }
    private void StampSound()
    {
        ELSingleton<AudioManager>.Instance.PlaySfx(this.soundStamp);
    }
    public bool ContainsWordLenght(int aWordLength)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            if (boardWords[i].Word.Length == aWordLength)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Toggles sorting override on every letter canvas, so letters can draw above or with other UI.
    /// </summary>
    public void OverrideSorting(bool aIsOverride)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            BoardLetter[] boardLetters = boardWords[i].GetComponentsInChildren<BoardLetter>();
            for (int j = 0; j < boardLetters.Length; j++)
            {
                boardLetters[j].GetComponent<Canvas>().overrideSorting = aIsOverride;
            }
        }
    }
}
