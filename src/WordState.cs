/*
 * Groups a word's solver, location, start offset, indexes and orientation flags.
 */
using UnityEngine;

public class WordState
{
	public WordSolver	wordSolver;
	public Vector2Int	location;
	public Vector2Int	startOffset;
	public int			index;				
	public int			wordIndex;
	public int			parentIndex;
	public bool			isHorizontal;
	public bool			isFirstWord;
}
