using System.Collections.Generic;

/// <summary>
/// A tab-separated table: line 1 holds the column names, every further non-empty line is one row.
/// Row i is read by column name through this[i].
/// </summary>
public class DataTable
{
    #region data
    private string[] m_arrColumnNames;
    private List<Dictionary<string, string>> m_lstRows = new List<Dictionary<string, string>>();
    #endregion

    #region constructor
    /// <summary>
    /// Splits the text into lines and cells. A trailing '\r' is trimmed from every line. A row
    /// with fewer cells than columns simply lacks the missing columns.
    /// </summary>
    public DataTable(string text)
    {
        string[] lines = text.Split('\n');
        m_arrColumnNames = new string[0];
        if (lines.Length > 0)
        {
            m_arrColumnNames = lines[0].TrimEnd('\r').Split('\t');
        }

        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Length == 0)
            {
                continue;
            }

            string[] cells = line.Split('\t');
            Dictionary<string, string> dicRow = new Dictionary<string, string>();
            for (int j = 0; j < m_arrColumnNames.Length && j < cells.Length; j++)
            {
                dicRow[m_arrColumnNames[j]] = cells[j];
            }
            m_lstRows.Add(dicRow);
        }
    }
    #endregion

    #region lookup
    /// <summary>
    /// Number of rows, header excluded.
    /// </summary>
    public int Count
    {
        get
        {
            return m_lstRows.Count;
        }
    }

    /// <summary>
    /// Row i as column name -> cell text.
    /// </summary>
    public Dictionary<string, string> this[int i]
    {
        get
        {
            return m_lstRows[i];
        }
    }
    #endregion
}
