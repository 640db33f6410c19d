/*
 * Searches for a crossword layout of a level's words by depth-first backtracking, driven by one
 * loop in SolveLevel. A stack of WordState entries mirrors the words on a WordBoard: each pass
 * extends the top word by crossing a perpendicular word at its current letter, or moves to the
 * next letter, and pops and pulls the word once its positions run out. When the stack empties, a
 * fresh first word is seeded, alternating orientation. Every layout that uses all words is scored,
 * and the text of the lowest-scoring board is kept and returned.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossSolver {
    /// <summary>
    /// Created lazily by Instance on first access and then reused.
    /// </summary>
    private static CrossSolver instance;
    private WordSolverList wordSolverList;
    /// <summary>
    /// Placement stack; entry order matches the order words were put on wordBoard, so popping the
    /// top and pulling it undoes the latest placement.
    /// </summary>
    private List<WordState> wordStateStack;
    private WordBoard wordBoard;

    public CrossSolver() {

    }

    public static CrossSolver Instance {
        get {
            if( instance == null ) {
                instance = new CrossSolver();
            }
            return instance;
        }
    }

    /// <summary>
    /// Rebuilds the word list, stack and board on each call, so no state carries over between
    /// levels.
    /// </summary>
    public string SolveLevel( Level level) {
        wordSolverList = new WordSolverList( level);
        wordStateStack = new List<WordState>();
        wordBoard = new WordBoard();

        int firstWordIndex = -1;
        bool isHorizontal = false;
        string solveString = string.Empty;
        int bestSolveScore = int.MaxValue;
        // Decremented once per pass; the loop normally ends through the break when no unused seed
        // word remains, and the remaining count is appended to the result.
        int tryCounter = int.MaxValue;
        while( tryCounter-- > 0) {
            // An empty stack means every placement has been backtracked, so a new seed word is
            // laid at (50, 50).
            if( wordStateStack.Count == 0) {
                int firstIndex = wordSolverList.GetFirstNotUsedIndex( firstWordIndex);
                if( firstIndex < 0) {
                    // no more
                    break;
                }
                WordSolver wordSolver = wordSolverList.Get( firstIndex);
                wordSolver.used = true;
                wordSolverList.notUsedWords--;

                WordState newState = new WordState{
                    wordSolver = wordSolver,
                    location = new Vector2Int( 50, 50),
                    startOffset = new Vector2Int( 0, 0),
                    index = 0,
                    wordIndex = 0,
                    parentIndex = -1,
                    isHorizontal = isHorizontal,
                    isFirstWord = true
                };
                wordStateStack.Add( newState);

                wordBoard.PutWord( newState.wordSolver.word, newState.location, newState.startOffset, newState.isHorizontal);

                // Each firstWordIndex value is tried with a vertical seed and then a horizontal
                // one before the index advances.
                if( !isHorizontal) {
                    isHorizontal = true;
                } else {
                    isHorizontal = false;
                    firstWordIndex++;
                }
                continue;
            }

            WordState topState = wordStateStack[ wordStateStack.Count - 1];

            // location + startOffset stays constant, because failure steps move them by +1 and -1,
            // so the target is that base plus index along the top word's direction.
            Vector2Int targetPoint = topState.isHorizontal ?
                         new Vector2Int( topState.location.x + topState.startOffset.x + topState.index, topState.location.y + topState.startOffset.y) :
                         new Vector2Int( topState.location.x + topState.startOffset.x, topState.location.y + topState.startOffset.y + topState.index);
            bool success = wordSolverList.notUsedWords != 0;
            success &= wordBoard.CanPutForLocation( targetPoint, !topState.isHorizontal);
            if( success) {
                char c = wordBoard.GetChar( targetPoint);
                success = success && c != '\0';
                if( success) {
                    WordSolverResult wsr = wordSolverList.FindFirstWord( topState.wordIndex, c);
                    success = success && wsr.word != null;
                    if( success) {
                        // The crossing word runs perpendicular to the top word, and startOffset
                        // shifts its start so its letter c lands on targetPoint.
                        Vector2Int startOffset = wordSolverList.GetWordStartOffset( wsr, !topState.isHorizontal, c);
                        WordState newState = new WordState{
                            wordSolver = wsr.solver,
                            location = targetPoint + startOffset,
                            startOffset = new Vector2Int( 0, 0),
                            index = 0,
                            wordIndex = 0,
                            parentIndex = Mathf.Max( -startOffset.x, -startOffset.y),
                            isHorizontal = !topState.isHorizontal,
                            isFirstWord = false
                        };
                        success = success && wordBoard.PutWord( newState.wordSolver.word, targetPoint, startOffset, newState.isHorizontal);
                        if( success) {
                            wordStateStack.Add( newState);
                            wsr.solver.used = true;
                            wordSolverList.notUsedWords--;

                            // With every word placed, a lower board score replaces the kept
                            // solution, so ties keep the earlier board.
                            if( wordSolverList.notUsedWords == 0) {
                                int score = wordBoard.GetScore();
                                if( score < bestSolveScore) {
                                    solveString = wordBoard.DebugBoard( 0) + "\n\n";
                                    bestSolveScore = score;
                                }
                            }

                            // Resumes the candidate search after the word just used when this
                            // letter is revisited.
                            topState.wordIndex = wsr.index + 1;
                        }
                    }
                }
                if( !success) {
                    topState.wordIndex++;
                    // While wordIndex stays within the count of letter c, the pass counts as a
                    // success so this letter is retried with the next candidate.
                    if( c != 0 && topState.wordIndex <= wordSolverList.letters[ c-'a']) {
                        success = true;
                    }
                }
            }
            // Moves to the next letter of the top word and restarts the candidate search for it.
            if( !success) {
                topState.index++;
                topState.wordIndex = 0;
                if( topState.isHorizontal) {
                    topState.location += new Vector2Int( 1, 0);
                    topState.startOffset += new Vector2Int( -1, 0);
                } else {
                    topState.location += new Vector2Int( 0, 1);
                    topState.startOffset += new Vector2Int( 0, -1);
                }

                // Index runs from 0 to the word length inclusive; beyond that the word is popped,
                // pulled off the board and returned to the unused pool.
                if( topState.index > topState.wordSolver.word.Length) {
                    wordStateStack.RemoveAt( wordStateStack.Count - 1);
                    topState.wordSolver.used = false;
                    wordBoard.PullWord( topState);
                    wordSolverList.notUsedWords++;
                }
                continue;
            }
        }

        Debug.Log( solveString + tryCounter);

        return string.Format( "Level {0} \n\n", level.levelNumber + 1) + solveString + " " + tryCounter;
    }
}
