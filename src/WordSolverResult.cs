/// <summary>
/// Groups a word with its index, a letter index and a WordSolver.
/// </summary>
public struct WordSolverResult {
    public int index;
    public string word;
    public int letterIndex;
    public WordSolver solver;
}
