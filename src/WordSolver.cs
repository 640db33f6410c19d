/*
 * Counts letters for a level's words longer than three letters and finds occurrences of a letter
 * among words not yet used. FindFirstWord numbers those occurrences across the list, and
 * GetWordStartOffset turns one into an offset back to its word's start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WordSolver
{
	public const int ALPHABET_LETTERS = 26;
	public string word;
	public int[]	letters;
	public bool	used;

	public WordSolver(string word)
	{
		word = word.ToLowerInvariant();
		this.word = word;
		// One count per letter a to z from the lowercased word, so "tree" gives t 1, r 1, e 2.
		letters	= new int[ALPHABET_LETTERS];
		for (int i = 0; i < word.Length; i++)
			letters[word[i] - 'a']++;
		this.used = false;
	}
}

public class WordSolverList
{
	List<WordSolver> wordSolverList;

	public int[]	letters;
	public int		notUsedWords;

	public WordSolverList(Level level)
	{
		wordSolverList = new List<WordSolver>();
		letters			= new int[WordSolver.ALPHABET_LETTERS];
		notUsedWords	= 0;
		foreach (SingleWord sw in level.words)
		{
			if (sw.word.Length > 3) {
				notUsedWords ++;
				WordSolver wordSolver = new WordSolver (sw.word);
				for (int i = 0; i < WordSolver.ALPHABET_LETTERS; i++) {
					letters [i] += wordSolver.letters [i];
				}
				wordSolverList.Add (wordSolver);
			}
		}
	}

	public bool IsCompleate()
	{
		foreach (WordSolver ws in wordSolverList)
		{
			if (!ws.used)
				return false;
		}
		return true;
	}

	public int GetFirstNotUsedIndex(int startIndex)
	{
		int i = 0;
		foreach (WordSolver ws in wordSolverList)
		{
			// Returns the first unused index after startIndex; pass -1 to start at 0. The result
			// is -1 if none is left.
			if (!ws.used && i > startIndex)
				return i;
			i++;
		}
		return -1;
	}

	public WordSolver Get(int i)
	{
		return wordSolverList [i];
	}

	public WordSolverResult FindFirstWord(int startIndex, char letter)
	{
		int i = 0;
		int j = 0;
		int k = 0;
		bool searching = true;
		// i numbers each occurrence of letter in list order, and landing on a used word moves
		// startIndex on by one. Example: "seen", "tree", 'e', startIndex 1 gives "seen",
		// letterIndex 1; with "seen" used it gives "tree", index 2, letterIndex 0.
		foreach (WordSolver ws in wordSolverList)
		{
			j = 0;
			while (j < ws.letters[letter - 'a'])
			{
				if (i == startIndex)
				{
					if (!ws.used) {
						searching = false;
						break;
					} else
						startIndex++;
				}
				i++;
				j++;
			}
			if (!searching) {
				return new WordSolverResult () {
					word = ws.word,
					index = i,
					letterIndex = j,
					solver = ws
				};
			}
			k++;
		}
		return new WordSolverResult () {
			word = null,
			index = -1,
			letterIndex = -1,
		};
	}

	public Vector2Int GetWordStartOffset(WordSolverResult wsr, bool isHorizontal, char letter)
	{
		string w = wsr.solver.word;
		for (int i = 0; i < w.Length; i++)
		{
			// letterIndex counts down to the chosen occurrence: "tree", 'e', letterIndex 1 stops
			// at i 3, giving (-3, 0) when horizontal.
			if (w [i] == letter) {
				wsr.letterIndex--;
				if (wsr.letterIndex < 0) {
					return (isHorizontal) ?
						new Vector2Int (-i, 0) :
						new Vector2Int (0, -i);
				}
			}
		}
		return new Vector2Int ();
	}
}
