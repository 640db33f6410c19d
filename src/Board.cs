/*
 * Lays out a board of word slots (BoardWord children under wordPod), checks guessed words against
 * them, reveals hints and drives the board's animator, sounds and special-level panel. For puzzle
 * levels, TestWords first scores column and row layouts into bestWordFit, and then AddWords places
 * one BoardWord per word from that layout. RecalculateWords reruns both steps for one round's
 * words and moves the existing slots instead of creating new ones. Crossword levels skip
 * bestWordFit: they place words on a fixed grid and then pair letters that share a CrossKey.
 * Delayed actions go through Invoke by method name, with their arguments parked in fields that the
 * invoked method reads when it fires. Most queries rescan GetComponentsInChildren<BoardWord> on
 * every call, so word order is hierarchy order.
 */
using MUtility;
using System;
using UnityEngine;

public class Board : MonoBehaviour
{
    /// <summary>
    /// Layout picked by TestWords and read by AddWords: column count, rows per column, per-column
    /// width in letters (width0..width3, unused columns stay 0), their sum, and scores for the
    /// candidate. Of the scores, only spaces decides between candidates.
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
    /// <summary>
    /// Outcome of CheckWord; None is returned for an empty guess.
    /// </summary>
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
    /// <summary>
    /// Toggled by Enable, Disable and Reset and exposed through IsEnabled; no Board method here
    /// branches on it.
    /// </summary>
    private bool isEnabled;
    /// <summary>
    /// Word Index to show when ShowWordsInvoke fires; -1 shows every word. Invoke can't carry
    /// arguments, so ShowWords parks it here.
    /// </summary>
    private int showWordIndex;
    private int hideWordIndex;
    /// <summary>
    /// Argument for BoardWord.Show, parked by ShowWords for the delayed ShowWordsInvoke.
    /// </summary>
    private int newLetter;
    private Board.BestWordFit bestWordFit;
    /// <summary>
    /// Set by PassTest and read by ReleaseCoins, which releases coins only when it is true.
    /// </summary>
    private bool isTestCoins;
    public bool IsEnabled
    {
        get
        {
            return this.isEnabled;
        }
    }
    /// <summary>
    /// Cancels every pending delayed call first, so a queued show, hide or stamp can't fire on the
    /// board being torn down. Object.Destroy only takes effect at the end of the frame, so
    /// GetComponentsInChildren calls made later in the same frame still find these words.
    /// </summary>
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
        // Triggers are cleared before jumping to Init, so a trigger set earlier can't move the
        // animator straight out of the initial state.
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
    /// <summary>
    /// Only the two special level types show the BoardSpecial panel; every other type hides it.
    /// WordText gets the same special/not-special flag.
    /// </summary>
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
    /// <summary>
    /// Destroys the word objects. ClearWords below keeps them and only calls Clear on each one.
    /// </summary>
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
    /// <summary>
    /// Matches on the BoardWord's Index, so every slot that shares that Index is restored, not just
    /// the first.
    /// </summary>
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
    /// <summary>
    /// TestWords must run before AddWords, because AddWords reads nothing but bestWordFit to size
    /// and place the words. The special panel then gets aSpecialLevelMax + 1 ticks and round text
    /// -1 for SpecialVersion1, or round text 1 for SpecialVersion2.
    /// </summary>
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
    /// Places crossword words on a square grid of 94-unit cells and scales the pod to fit a 640x540
    /// area centred at (0, 100). The grid is one cell larger than crosswordSize in each direction.
    /// Example: crosswordSize (7,7) gives 752x752, widthScale 640/752≈0.851 and heightScale
    /// 540/752≈0.718, so scale is 0.718. A (5,4) grid gives 564x470 and scales of about 1.135 and
    /// 1.149, which are clamped to 1, so small grids are never enlarged.
    /// </summary>
    public void SetWordsCrossword(Level aLevel, int aConferenceIndex)
    {
        float centerX = 0f;
        float centerY = 100f;
        float areaWidth = 640f;
        float areaHeight = 540f;
        float cellSize = 94f;
        float rowStep = -94f;
        float gridWidth = (aLevel.crosswordSize.x + 1) * cellSize;
        float gridHeight = (aLevel.crosswordSize.y + 1) * -rowStep;
        float widthScale = areaWidth / gridWidth;
        float heightScale = areaHeight / gridHeight;
        float scale = (widthScale <= heightScale) ? widthScale : heightScale;
        if (scale >= 1f)
        {
            scale = 1f;
        }
        bool isHorizontalPass = false;
        // Two passes: vertical words first (isHorizontalPass starts false), then horizontal.
        // Horizontal words therefore come later in hierarchy order.
        for (int i = 0; i < 2; i++)
        {
            foreach (SingleWord singleWord in aLevel.words)
            {
                if (isHorizontalPass == singleWord.isHorizontal)
                {
                    BoardWord boardWord = UnityEngine.Object.Instantiate<BoardWord>(this.boardWordPrefab, this.wordPod.transform);
                    // The slot sits at the centre of its first cell, with y growing downward.
                    // Example: startLocation (2,3) gives (2.5*94, 3.5*-94) = (235, -329).
                    boardWord.transform.localPosition = new Vector3((singleWord.startLocation.x + 0.5f) * cellSize, (singleWord.startLocation.y + 0.5f) * rowStep, 0f);
                    // The letter step passed to Set is (94, 0) for horizontal words and (0, -94)
                    // for vertical words, so letters run right or down.
                    boardWord.Set(singleWord, aLevel.completed, (!singleWord.isHorizontal) ? 0f : cellSize, (!singleWord.isHorizontal) ? rowStep : 0f, scale, aLevel.type, aConferenceIndex);
                }
            }
            isHorizontalPass = !isHorizontalPass;
        }
        this.wordPod.transform.localScale = new Vector3(scale, scale, 1f);
        // Moves the pod's top-left corner up and left by half of the scaled grid, which centres
        // the grid on (centerX, centerY).
        this.wordPod.transform.localPosition = new Vector3(centerX - gridWidth * scale * 0.5f, centerY + gridHeight * scale * 0.5f, 0f);
        // Links crossing letters. Each letter with a CrossKey other than a space and no partner
        // yet is paired with the first other unpaired letter, in any word, that has the same key.
        // Both become Normal and share visibility: if either was revealed, both are. Both words
        // then re-check completion, and the second letter's pod is disabled, so only one tile
        // shows at the crossing.
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int j = 0; j < boardWords.Length; j++)
        {
            BoardLetter[] boardLetters = boardWords[j].GetComponentsInChildren<BoardLetter>();
            for (int k = 0; k < boardLetters.Length; k++)
            {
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
                                otherLetters[m].DisablePod();
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Picks this round's words (SingleWord.index equal to aSpecialLevelIndex) and lays out only
    /// that subset. AddWords gets null words and recalculate mode, so it moves existing slots
    /// instead of creating new ones.
    /// </summary>
    public void RecalculateWords(System.Collections.Generic.List<SingleWord> aWords, LevelType aLevelType, int aSpecialLevelIndex)
    {
        System.Collections.Generic.List<SingleWord> roundWords = new System.Collections.Generic.List<SingleWord>();
        foreach (SingleWord singleWord in aWords)
        {
            if (singleWord.index == aSpecialLevelIndex)
            {
                roundWords.Add(singleWord);
            }
        }
        this.TestWords(roundWords);
        this.AddWords(null, false, aLevelType, aSpecialLevelIndex, true, -1);
    }
    /// <summary>
    /// Chooses a column-major grid for the words: word n goes to column n / rows, row n % rows,
    /// using the rows value being tried. The maximum column count depends on the word total: under
    /// 5 words gives 1 column, under 15 gives 2, under 32 gives 3, and otherwise 4.
    /// </summary>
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
        this.bestWordFit.size = int.MaxValue;
        this.bestWordFit.delta = int.MaxValue;
        this.bestWordFit.blanks = int.MaxValue;
        this.bestWordFit.spaces = int.MaxValue;
        int count = aWords.Count;
        int minColumns = 1;
        int maxColumns = (aWords.Count < 5) ? 1 : ((aWords.Count < 15) ? 2 : ((aWords.Count < 32) ? 3 : 4));
        for (int i = minColumns; i <= maxColumns; i++)
        {
            // For i columns, the row count is tried from ceil(count/i) up to ceil(count/(i-1) -
            // 1). Example: 6 words in 2 columns tries 3, 4 and 5 rows. For a single column, rows
            // is count.
            int minRows = Mathf.CeilToInt(count * 1f / i);
            int maxRows = (i == 1) ? count : Mathf.CeilToInt(count * 1f / (i - 1) - 1f);
            // Guard so the row loop always runs at least once for each column count.
            if (minRows > maxRows)
            {
                minRows = maxRows;
            }
            for (int j = minRows; j <= maxRows; j++)
            {
                int totalWidth = 0;
                int width0 = 0;
                int width1 = 0;
                int width2 = 0;
                int width3 = 0;
                int height = 0;
                int size = 0;
                int delta = 0;
                int blanks = 0;
                int spaces = 0;
                for (int k = 0; k < j; k++)
                {
                    // A column's width is the length of its longest word. Slots past the end of
                    // the word list count as length 0.
                    int wordLength0 = (i >= 1 && k < count) ? aWords[k].word.Length : 0;
                    if (wordLength0 > width0)
                    {
                        width0 = wordLength0;
                    }
                    int wordLength1 = (i >= 2 && k + j < count) ? aWords[k + j].word.Length : 0;
                    if (wordLength1 > width1)
                    {
                        width1 = wordLength1;
                    }
                    int wordLength2 = (i >= 3 && k + j * 2 < count) ? aWords[k + j * 2].word.Length : 0;
                    if (wordLength2 > width2)
                    {
                        width2 = wordLength2;
                    }
                    int wordLength3 = (i >= 4 && k + j * 3 < count) ? aWords[k + j * 3].word.Length : 0;
                    if (wordLength3 > width3)
                    {
                        width3 = wordLength3;
                    }
                }
                totalWidth = width0 + width1 + width2 + width3;
                height = j;
                size = totalWidth * height;
                delta = Math.Abs(totalWidth - height);
                // blanks counts padding beside the words that are present. spaces, in the next
                // loop, also counts each empty slot at the full column width, so layouts that
                // leave holes are penalised.
                for (int l = 0; l < j; l++)
                {
                    blanks += ((i >= 1 && l < count) ? (width0 - aWords[l].word.Length) : 0);
                    blanks += ((i >= 2 && l + j < count) ? (width1 - aWords[l + j].word.Length) : 0);
                    blanks += ((i >= 3 && l + j * 2 < count) ? (width2 - aWords[l + j * 2].word.Length) : 0);
                    blanks += ((i >= 4 && l + j * 3 < count) ? (width3 - aWords[l + j * 3].word.Length) : 0);
                }
                for (int m = 0; m < j; m++)
                {
                    spaces += ((i >= 1 && m < count) ? (width0 - aWords[m].word.Length) : width0);
                    spaces += ((i >= 2 && m + j < count) ? (width1 - aWords[m + j].word.Length) : width1);
                    spaces += ((i >= 3 && m + j * 2 < count) ? (width2 - aWords[m + j * 2].word.Length) : width2);
                    spaces += ((i >= 4 && m + j * 3 < count) ? (width3 - aWords[m + j * 3].word.Length) : width3);
                }
                // A higher column count always wins, and i only rises, so the final choice always
                // uses the maximum column count. Within that count the lowest spaces wins, and a
                // tie goes to the later, taller layout. Example: lengths 3,5,4,6,2,4 give spaces 9
                // for 3 rows (widths 5 and 6), 16 for 4 rows and 26 for 5 rows, so 3 rows is kept.
                if (i > this.bestWordFit.column || (i == this.bestWordFit.column && spaces <= this.bestWordFit.spaces))
                {
                    this.bestWordFit.column = i;
                    this.bestWordFit.row = j;
                    this.bestWordFit.width = totalWidth;
                    this.bestWordFit.width0 = width0;
                    this.bestWordFit.width1 = width1;
                    this.bestWordFit.width2 = width2;
                    this.bestWordFit.width3 = width3;
                    this.bestWordFit.height = height;
                    this.bestWordFit.size = size;
                    this.bestWordFit.delta = delta;
                    this.bestWordFit.blanks = blanks;
                    this.bestWordFit.spaces = spaces;
                }
            }
        }
    }
    /// <summary>
    /// Turns bestWordFit into positions. The target area depends on level type: Normal uses 640x540
    /// centred at y 100, SpecialVersion1 uses 620x448 at 95, and any other type uses 620x390 at
    /// 124.
    /// </summary>
    private void AddWords(System.Collections.Generic.List<SingleWord> aWords, bool aIsLevelComplete, LevelType aLevelType, int aSpecialLevelIndex, bool aIsRecalculate, int aConferenceIndex)
    {
        float centerX = 0f;
        float centerY = (aLevelType == LevelType.Normal) ? 100f : ((aLevelType == LevelType.SpecialVersion1) ? 95f : 124f);
        float areaWidth = (aLevelType == LevelType.Normal) ? 640f : ((aLevelType == LevelType.SpecialVersion1) ? 620f : 620f);
        float areaHeight = (aLevelType == LevelType.Normal) ? 540f : ((aLevelType == LevelType.SpecialVersion1) ? 448f : 390f);
        float cellSize = 94f;
        float rowStep = -100f;
        float gap = 26f;
        float totalWidth = 0f;
        // Width is the columns' letter cells at 94 units each plus one 26-unit gap before, between
        // and after the columns. Example: widths 5 and 6 give 11*94 + 3*26 = 1112.
        if (this.bestWordFit.column == 4)
        {
            totalWidth = this.bestWordFit.width0 * cellSize + this.bestWordFit.width1 * cellSize + this.bestWordFit.width2 * cellSize + this.bestWordFit.width3 * cellSize + gap * 5f;
        }
        else if (this.bestWordFit.column == 3)
        {
            totalWidth = this.bestWordFit.width0 * cellSize + this.bestWordFit.width1 * cellSize + this.bestWordFit.width2 * cellSize + gap * 4f;
        }
        else if (this.bestWordFit.column == 2)
        {
            totalWidth = this.bestWordFit.width0 * cellSize + this.bestWordFit.width1 * cellSize + gap * 3f;
        }
        else if (this.bestWordFit.column == 1)
        {
            totalWidth = this.bestWordFit.width0 * cellSize + gap * 2f;
        }
        float totalHeight = this.bestWordFit.height * -rowStep;
        float widthScale = areaWidth / totalWidth;
        float heightScale = areaHeight / totalHeight;
        // The smaller of the two fits wins, capped at 1. Example (Normal): 1112 wide and 3 rows
        // (300 high) gives 640/1112≈0.576 against 540/300 = 1.8, so scale is 0.576.
        float scale = (widthScale <= heightScale) ? widthScale : heightScale;
        if (scale >= 1f)
        {
            scale = 1f;
        }
        // Stretches the row pitch so that the rows always span exactly areaHeight after scaling,
        // because totalHeight*scale*rowSpacing equals totalHeight*heightScale. In the example that
        // is 1.8/0.576 = 3.125, so each of the 3 rows takes 180 units.
        float rowSpacing = heightScale / scale;
        int wordIndex = 0;
        for (int i = 0; i < this.bestWordFit.column; i++)
        {
            // Left edge of column i: one gap, plus the widths of the earlier columns, plus one
            // more gap per earlier column.
            float columnLeft = (i == 0) ? (1f * gap) : ((i == 1) ? (this.bestWordFit.width0 * cellSize + gap * 2f) : ((i == 2) ? (this.bestWordFit.width0 * cellSize + this.bestWordFit.width1 * cellSize + gap * 3f) : (this.bestWordFit.width0 * cellSize + this.bestWordFit.width1 * cellSize + this.bestWordFit.width2 * cellSize + gap * 4f)));
            for (int j = 0; j < this.bestWordFit.row; j++)
            {
                // Skips the empty slots at the end of the last column. Slot numbers only rise in
                // loop order, so wordIndex always equals i*row+j here, matching the column-major
                // order TestWords scored.
                if (i * this.bestWordFit.row + j < this.bestWordFit.count)
                {
                    if (aIsRecalculate)
                    {
                        // Each slot takes the first BoardWord, in hierarchy order, that has this
                        // Index and isn't yet marked. The IsRecalculated flag stops two slots from
                        // moving the same word. Nothing in this file clears the flag.
                        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
                        for (int k = 0; k < boardWords.Length; k++)
                        {
                            BoardWord boardWord = boardWords[k];
                            if (boardWord.Index == aSpecialLevelIndex && !boardWord.IsRecalculated)
                            {
                                boardWord.IsRecalculated = true;
                                // x is the centre of the column's first letter cell. y is the
                                // centre of row j, with rows stepping down by 100*rowSpacing.
                                boardWord.transform.localPosition = new Vector3(columnLeft + cellSize * 0.5f, j * rowStep * rowSpacing + rowStep * 0.5f * rowSpacing, 0f);
                                break;
                            }
                        }
                    }
                    else
                    {
                        BoardWord boardWord = UnityEngine.Object.Instantiate<BoardWord>(this.boardWordPrefab, this.wordPod.transform);
                        boardWord.transform.localPosition = new Vector3(columnLeft + cellSize * 0.5f, j * rowStep * rowSpacing + rowStep * 0.5f * rowSpacing, 0f);
                        boardWord.Set(aWords[wordIndex], aIsLevelComplete, cellSize, 0f, scale, aLevelType, aConferenceIndex);
                        wordIndex++;
                    }
                }
            }
        }
        this.wordPod.transform.localScale = new Vector3(scale, scale, 1f);
        // Centre the pod horizontally around x=0 and vertically around centerY, using the same row
        // spacing factor as the rows.
        this.wordPod.transform.localPosition = new Vector3(centerX - totalWidth * scale * 0.5f, centerY + totalHeight * scale * 0.5f * rowSpacing, 0f);
    }
    /// <summary>
    /// Replaces the word on every slot whose Index matches.
    /// </summary>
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
    /// <summary>
    /// The delay runs through Invoke, so Reset can cancel it. ShowInvoke does nothing if the board
    /// is inactive when it fires.
    /// </summary>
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
            // Stops and clears every child particle system, so no particles stay behind after the
            // hide animation.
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
    /// <summary>
    /// The arguments live in shared fields. If this is called again before the first call fires,
    /// both pending invokes use the later values.
    /// </summary>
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
            float delay = 0f;
            // Matching words start 0.05 s apart in hierarchy order. For example, the third shown
            // word starts at 0.1 s.
            for (int i = 0; i < boardWords.Length; i++)
            {
                if (this.showWordIndex == -1 || boardWords[i].Index == this.showWordIndex)
                {
                    boardWords[i].Show(this.newLetter, delay);
                    delay += 0.05f;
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
    /// <summary>
    /// Returns true when no word matches, including on an empty board. Otherwise it is false as
    /// soon as one matching word is incomplete.
    /// </summary>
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
    /// Order of checks: an empty guess returns None; for non-special levels the guess is matched
    /// case-insensitively against the board words (optionally only those with aWordIndex); if it
    /// isn't there, the lowercase guess is looked up in the dictionary. A guess that is on the
    /// board and already complete pops its letters and returns Repeat; a guess on the board that is
    /// not yet complete is revealed and returns Valid.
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
        // A dictionary word that isn't on the board: with no word index, it is Repeat if already
        // used in this level, and Diploma (recording the word) when aIsDiploma is set. For
        // non-special levels with a word index, it falls through to Invalid.
        if (ELSingleton<DictionarySettings>.Instance.CheckWord(aWord.ToLower()))
        {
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
                // Here aWordIndex is a position in the hierarchy-ordered array, not a BoardWord
                // Index. Any dictionary word of the slot's length is accepted and written into
                // that slot.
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
    /// <summary>
    /// Returns the midpoint of the word in the coordinate space of Board's parent, or (0,0) when no
    /// word matches. Only localPositions and the pod's scale are used; Board's own scale and
    /// rotation are not applied.
    /// </summary>
    public Vector2 GetWordPosition(string aWord)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            if (string.Equals(boardWords[i].Word.ToUpper(), aWord.ToUpper()))
            {
                // Averages the first letter's x with the last letter's x, which is 94*(length-1)
                // further along before pod scaling. Example: pod x -556, scale 0.5, word x 73,
                // length 4 gives offsets 36.5 and 177.5, so x is the board x - 556 + 107.
                float x = (base.transform.localPosition.x + this.wordPod.transform.localPosition.x + boardWords[i].transform.localPosition.x * this.wordPod.transform.localScale.x + (base.transform.localPosition.x + this.wordPod.transform.localPosition.x + (boardWords[i].transform.localPosition.x + 94f * (aWord.Length - 1)) * this.wordPod.transform.localScale.x)) / 2f;
                float y = base.transform.localPosition.y + this.wordPod.transform.localPosition.y + boardWords[i].transform.localPosition.y * this.wordPod.transform.localScale.y;
                return new Vector2(x, y);
            }
        }
        return new Vector2(0f, 0f);
    }
    /// <summary>
    /// Only the first slot matching case-insensitively is clicked; UnclickWord follows the same
    /// rule.
    /// </summary>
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
    /// <summary>
    /// Starts at a random array position and wraps around, so the hint goes to a random slot among
    /// those with this Index that accept one. Example: 5 words and start 3 try 3,4,0,1,2.
    /// </summary>
    public bool Hint(int aWordIndex)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        int startPosition = UnityEngine.Random.Range(0, boardWords.Length);
        for (int i = 0; i < boardWords.Length; i++)
        {
            int wordPosition = (startPosition + i) % boardWords.Length;
            if (boardWords[wordPosition].Index == aWordIndex && boardWords[wordPosition].Hint(null, false, 0f))
            {
                boardWords[wordPosition].UpdateLetters(boardWords[wordPosition].Word, false);
                // After a reveal, the words of any crossing partners re-check completion as well,
                // because a revealed letter is shared with them.
                boardWords[wordPosition].CheckComplete(true);
                BoardLetter[] boardLetters = boardWords[wordPosition].GetComponentsInChildren<BoardLetter>();
                for (int j = 0; j < boardLetters.Length; j++)
                {
                    if (boardLetters[j].CrossFriend != null)
                    {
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
    /// <summary>
    /// Keeps hinting until the word reports complete. Each successful reveal is scheduled 0.2 s
    /// after the previous one.
    /// </summary>
    public bool HintAll(BoardWord aWord)
    {
        bool result = false;
        if (aWord != null)
        {
            float delay = 0f;
            while (true)
            {
                if (aWord.Hint(null, false, delay))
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
                    delay += 0.2f;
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
    /// With aIsTest set, this only probes whether any word would take the letter: nothing is
    /// updated and the delay stays 0. Otherwise every accepting word is updated, 0.2 s apart.
    /// </summary>
    public bool Hint(string aLetter, bool aIsTest = false)
    {
        bool result = false;
        if (aLetter != null)
        {
            float delay = 0f;
            BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
            for (int i = 0; i < boardWords.Length; i++)
            {
                if (boardWords[i].Hint(aLetter, aIsTest, delay))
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
                        delay += 0.2f;
                    }
                    result = true;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Scans the board so that only a BoardWord that is a child of this board is hinted.
    /// </summary>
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
    /// <summary>
    /// Pops words 0.1 s apart and returns the delay after the last one, for chaining. Example: 3
    /// words from 0 pop at 0, 0.1 and 0.2 and return 0.3.
    /// </summary>
    public float PopLettersComplete(float aDelay = 0f)
    {
        BoardWord[] boardWords = base.gameObject.GetComponentsInChildren<BoardWord>();
        for (int i = 0; i < boardWords.Length; i++)
        {
            boardWords[i].PopLetters(aDelay);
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
        // BoardSpecial receives aRound + 1.
        this.boardSpecial.UpdateRoundText(aRound + 1);
    }
    /// <summary>
    /// The coin flag is stored for ReleaseCoins. The stamp itself waits for PassTestInvoke and is
    /// skipped if the board is inactive by then.
    /// </summary>
    public void PassTest(bool aIsWithCoins, float aDelay = 0f)
    {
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
    private void ShowStamp()
    {
        this.boardSpecial.testPassed.SetActive(true);
    }
    /// <summary>
    /// Coins are released only for a test passed with coins and a positive coin count. They fly
    /// from the panel's coinStart to the score button's coin target.
    /// </summary>
    private void ReleaseCoins()
    {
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
    /// <summary>
    /// True if any board word has exactly this many characters; false on an empty board.
    /// </summary>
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
    /// Each BoardLetter needs a Canvas on its own GameObject, because its overrideSorting is set
    /// directly.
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
