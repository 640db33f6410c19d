/*
 * Holds a 100 by 100 character grid for testing crossword-style word placement, with '\0' (the
 * array default) meaning empty. PutWord checks a word against bounds, crossings and neighbours,
 * and writes it only when every letter passes. PullWord clears a placed word's letters that no
 * perpendicular neighbour touches. CanPutForLocation screens a single start cell. GetScore and
 * DebugBoard both scan for the bounding box of the filled cells.
 */
using UnityEngine;

public class WordBoard
{
	public const int SOLVE_BOARD_SIZE = 100;

	private char[,] wordBoard;

	public WordBoard()
	{
		wordBoard = new char[SOLVE_BOARD_SIZE, SOLVE_BOARD_SIZE];
	}

	public void PullWord(WordState state)
	{
		// A letter is kept when either perpendicular neighbour is filled, since that cell is
		// treated as shared with a crossing word.
		Vector2Int position = state.location + state.startOffset;
		if (state.isHorizontal)
		{
			for (int i = 0; i < state.wordSolver.word.Length; i++)
			{
				if (wordBoard[position.x + i, position.y - 1] == '\0' && wordBoard[position.x + i, position.y + 1] == '\0')
				{
					wordBoard[position.x + i, position.y] = '\0';
				}
			}
		}
		else
		{
			for (int i = 0; i < state.wordSolver.word.Length; i++)
			{
				if (wordBoard[position.x - 1, position.y + i] == '\0' && wordBoard[position.x + 1, position.y + i] == '\0')
				{
					wordBoard[position.x, position.y + i] = '\0';
				}
			}
		}
	}

	public bool PutWord(string word, Vector2Int location, Vector2Int startOffset, bool isHorizontal)
	{
		if (isHorizontal)
		{
			// Rejects a run that would reach the right edge. For example, a start of 95 with a
			// 4-letter word gives 99 and fails, while a start of 94 passes and leaves cell 98 free
			// for the after-the-end check.
			if (location.x + startOffset.x < 1 || location.x + startOffset.x + word.Length >= SOLVE_BOARD_SIZE - 1)
			{
				return false;
			}

			if (location.y < 1 || location.y >= SOLVE_BOARD_SIZE - 1)
			{
				return false;
			}

			Vector2Int position = location + startOffset;

			for (int i = 0; i < word.Length; i++)
			{
				// skip checking if we're entering the word in at this offset #
				if (i + startOffset.x == 0)
				{
					continue;
				}

				// The cell just before the first letter must be empty, so the word does not run
				// into another one.
				if (
					i == 0 &&
					wordBoard[position.x + i - 1, position.y] != '\0' 
					)
				{
					return false;
				}

				// A filled cell is accepted only if it already holds the same letter; this is how
				// crossings pass.
				if (
					wordBoard[position.x + i, position.y] != word[i] && 
					wordBoard[position.x + i, position.y] != '\0'
					)
				{
					return false;
				}

				// A newly written letter may not touch letters above or below it; a shared
				// crossing letter is exempt because its cell is already filled.
				if (
					wordBoard[position.x + i, position.y] == '\0' &&
					(
						wordBoard[position.x + i, position.y - 1] != '\0' ||
						wordBoard[position.x + i, position.y + 1] != '\0'
					)
					)
				{
					return false;
				}

				if (
					i == word.Length - 1 && 
					wordBoard[position.x + i + 1, position.y] != '\0'
					)
				{
					return false;
				}
			}

			// Writing starts only after every letter has passed its checks, so a rejected word
			// leaves the board unchanged.
			for (int i = 0; i < word.Length; i++)
			{
				wordBoard[position.x + i, position.y] = word[i];
			}
		}
		else
		{
			if (location.y + startOffset.y < 1 || location.y + startOffset.y + word.Length >= SOLVE_BOARD_SIZE - 1)
			{
				return false;
			}

			if (location.x < 1 || location.x >= SOLVE_BOARD_SIZE - 1)
			{
				return false;
			}

			Vector2Int position = location + startOffset;

			for (int i = 0; i < word.Length; i++)
			{
				// skip checking if we're entering the word in at this offset #
				if (i + startOffset.y == 0)
				{
					continue;
				}

				if (
					i == 0 &&
					wordBoard[position.x, position.y + i - 1] != '\0'
					)
				{
					return false;
				}

				if (
					wordBoard[position.x, position.y + i] != word[i] &&
					wordBoard[position.x, position.y + i] != '\0'
					)
				{
					return false;
				}

				if (
					wordBoard[position.x, position.y + i] == '\0' &&
					(
						wordBoard[position.x - 1, position.y + i] != '\0' ||
						wordBoard[position.x + 1, position.y + i] != '\0'
					)
					)
				{
					return false;
				}

				if (
					i == word.Length - 1 && 
					wordBoard[position.x, position.y + i + 1] != '\0'
					)
				{
					return false;
				}
			}

			for (int i = 0; i < word.Length; i++)
			{
				wordBoard[position.x, position.y + i] = word[i];
			}
		}
		return true;
	}

	/// <summary>
	/// Besides the bounds, this requires only the two cells beside location along the placement
	/// direction to be empty. For a horizontal placement those are (x-1, y) and (x+1, y).
	/// </summary>
	public bool CanPutForLocation(Vector2Int location, bool isHorizontal)
	{
		if (
			location.x < 1 || location.x >= SOLVE_BOARD_SIZE - 1
			)
		{
			return false;
		}

		if (
			location.y < 1 || location.y >= SOLVE_BOARD_SIZE - 1
			)
		{
			return false;
		}

		if (
			!isHorizontal && 
			(
				wordBoard[location.x, location.y - 1] != '\0' || 
				wordBoard[location.x, location.y + 1] != '\0'
			)
			)
		{
			return false;
		}

		if (
			isHorizontal &&
			(
				wordBoard[location.x - 1, location.y] != '\0' || 
				wordBoard[location.x + 1, location.y] != '\0'
			)
			)
		{
			return false;
		}

		return true;
	}

	public char GetChar(Vector2Int location)
	{
		return wordBoard[location.x, location.y];
	}

	public string DebugBoard(int size)
	{
		int xOffset = 0, yOffset = 0;
		if (size == 0)
		{
			//Trim the board
			int minX = SOLVE_BOARD_SIZE, minY = SOLVE_BOARD_SIZE, maxX = 0, maxY = 0;
			for (int y = 0; y < SOLVE_BOARD_SIZE; y++)
			{
				for (int x = 0; x < SOLVE_BOARD_SIZE; x++)
				{
					if (wordBoard[x, y] != '\0')
					{
						minX = Mathf.Min(minX, x);
						minY = Mathf.Min(minY, y);

						maxX = Mathf.Max(maxX, x);
						maxY = Mathf.Max(maxY, y);
					}
				}
			}

			// The left offsets measure how far the filled box starts before the centre at 50, and
			// the right offsets how far it reaches past it. With minX 45 and maxX 58, left is 5
			// and right is 8, giving xOffset 1 and a span term of 13.
			int xOffsetLeft = (SOLVE_BOARD_SIZE / 2) - minX;
			int yOffsetLeft = (SOLVE_BOARD_SIZE / 2) - minY;

			int xOffsetRight = -(SOLVE_BOARD_SIZE / 2) + maxX;
			int yOffsetRight = -(SOLVE_BOARD_SIZE / 2) + maxY;

			xOffset = (xOffsetRight - xOffsetLeft) / 2;
			yOffset = (yOffsetRight - yOffsetLeft) / 2;

			// Two cells of margin are added. On an empty board, min stays 100 and max stays 0, so
			// size becomes -98 and an empty string is returned.
			size = Mathf.Max(xOffsetLeft+xOffsetRight, yOffsetLeft+yOffsetRight) + 2;
		}

		string res = string.Empty;

		for (int y = 0; y < size; y++)
		{
			for (int x = 0; x < size; x++)
			{
				// Samples a size-by-size window centred on cell 50 and shifted by the trim
				// offsets.
				int sampleX = (SOLVE_BOARD_SIZE / 2) - (size / 2) + x + xOffset;
				int sampleY = (SOLVE_BOARD_SIZE / 2) - (size / 2) + y + yOffset;

				res += (wordBoard[sampleX, sampleY] != '\0') ? string.Empty + wordBoard[sampleX, sampleY] : " ";
			}
			res += "\n";
		}

		return res;
	}

	public int GetScore()
	{
		int minX = SOLVE_BOARD_SIZE, minY = SOLVE_BOARD_SIZE, maxX = 0, maxY = 0;

		for (int y = 0; y < SOLVE_BOARD_SIZE; y++)
		{
			for (int x = 0; x < SOLVE_BOARD_SIZE; x++)
			{
				if (wordBoard[x, y] != '\0')
				{
					minX = Mathf.Min(minX, x);
					minY = Mathf.Min(minY, y);

					maxX = Mathf.Max(maxX, x);
					maxY = Mathf.Max(maxY, y);
				}
			}
		}

		// Each span is one less than the cell count, so x from 10 to 14 gives width 4 and a single
		// letter scores 0.
		int width = maxX - minX;
		int height = maxY - minY;

		int diff = width - height;

		// Area plus the squared side difference: a 4×2 span scores 8+4 = 12 and a 3×3 span scores
		// 9. An empty board gives width and height of -100 and a score of 10000.
		return (width * height) + (diff * diff);
	}
}
