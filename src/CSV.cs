/*
 * Loads a comma-separated table into m_ArrayData, one string array per line, either from a file on
 * disk or from a TextAsset. It then answers lookups by row and column index or by key. Row 0 is
 * the header: the key lookups match a row by the id in its first column and a column by its header
 * name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

// 读取CSV文件
public class CSV
{
    private static CSV csvData;

    private string line;
    private string fromFileString;
    public List<string[]> m_ArrayData;

    public CSV()
    {
        m_ArrayData = new List<string[]>();
    }

    //获得字符串
    public string getString(int row, int col)
    {

        // Indexes raw data, so row 0 is the header, and indexes out of range throw.
        return m_ArrayData[row][col];
    }

    //获得整型
    public int getInt(int row, int col)
    {

        return int.Parse(m_ArrayData[row][col]);
    }
    //获得行数
    public int getRowCount()
    {
		// Excludes the header row, so an empty table gives -1.
		return m_ArrayData.Count - 1;
    }
    //  根据key值进行查找并返还一个INT参数
    public int getIntByString(int _rowID, string _colkey)
    {
        if (m_ArrayData.Count <= 0)
        {
            return 1;
        }
        int numRow = m_ArrayData.Count;
        int numCol = m_ArrayData[0].Length;

        // Example: with header "id,name,gold" and row "3,rose,50", getIntByString(3, "gold")
        // matches row "3", finds "gold" at column 2 and returns 50. A missing id or key returns 2.
        for (int rowID = 1; rowID < numRow; rowID++) //排除首行
        {
            string _iString = _rowID.ToString();
            if (m_ArrayData[rowID][0] == _iString)
            {

                for (int colID = 0; colID < numCol; colID++)
                {
                    if (m_ArrayData[0][colID] == _colkey)
                    {
                        return int.Parse(m_ArrayData[rowID][colID]);
                    }
                }
            }
        }
        return 2;

    }
    //  根据key值进行查找并返还一个SRT参数
    public string getStringByString(int _rowID, string _colkey)
    {
        if (m_ArrayData.Count <= 0)
        {
            return "1";
        }
        int numRow = m_ArrayData.Count;
        int numCol = m_ArrayData[0].Length;

        for (int rowID = 1; rowID < numRow; rowID++) //排除首行
        {
            string _iString = _rowID.ToString();
            if (m_ArrayData[rowID][0] == _iString)
            {

                for (int colID = 0; colID < numCol; colID++)
                {
                    if (m_ArrayData[0][colID] == _colkey)
                    {
                        return m_ArrayData[rowID][colID];
                    }
                }
                // The key is not found: the id's first text column.
                return m_ArrayData[rowID][1];
            }
        }
        // Returned when the id is not found.
        return "2";

    }
    //读取一个csv文件中每一行及每一列数据
    public void loadFile(string Path, string fileName)
    {
        m_ArrayData.Clear();
        StreamReader fileSR = null;
        // On iPhone and Android nothing is read, so the table stays empty after the Clear above.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
        }
        else
        {
            try
            {
                // Path and fileName are joined as they are, so Path must end with a separator. A
                // failed open logs and returns with the table empty.
                fileSR = File.OpenText(Path + fileName);
            }
            catch
            {
                Debug.Log(Path + fileName + "2222222222222");
                Debug.Log("file finded faild");
                return;
            }

            while ((line = fileSR.ReadLine()) != null)
            {

                // Fields are split on every comma with no quote handling, so a value cannot itself
                // contain a comma.
                m_ArrayData.Add(line.Split(','));
            }

            fileSR.Close();
            fileSR.Dispose();
        }
    }

    //  读取一个包内的csv文件
    public void loadFileFromPre(TextAsset assetData)
    {
        m_ArrayData.Clear();
        try
        {
            fromFileString = assetData.ToString();
        }
        catch
        {
            Debug.Log("file finded faild");
            return;
        }
        // Blank lines are dropped; with \r\n line ends each row's last cell keeps a trailing \r.
        string[] lines = fromFileString.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lines.Length; ++i)
        {
            m_ArrayData.Add(lines[i].Split(','));
        }
    }
}
