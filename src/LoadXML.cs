/*
 * Loads an XML text asset from Resources under "XMLData/" and keeps the nodes matching an XPath
 * query, with their count. SetNodes_Path must come before ReadFile, since Load runs the query with
 * the stored path.
 */
using UnityEngine;
using System.Xml;

public class LoadXML : MonoBehaviour{
  //XML資料
  private string savePath = "XMLData/";
  //XML的路徑
  private string Nodes_Path = string.Empty;
  //NodeList的總數
  private int NodeCount;
  //需要的資料列表
  public XmlNodeList ListNote;
  //--------------------讀取與讀寫檔--------------------
  /// <summary>
  /// 設置路徑
  /// </summary>
  public void SetNodes_Path(string InPath)
  {
    Nodes_Path = InPath;
  }
  /// <summary>
  /// 取得Node數量
  /// </summary>
  public int GetNodeCount()
  {
    return NodeCount;
  }
  /// <summary>
  /// 讀取路徑檔案
  /// </summary>
  /// <param name="InFileName">檔案名</param>
  public void ReadFile(string InFileName)
  {
    TextAsset TableData = (TextAsset)Resources.Load(savePath + InFileName ,typeof(TextAsset));
    Load(TableData.text);
  }
  //--------------------XML運作--------------------
  //載入XML來源
  private void Load(string InXmL)
  {
    XmlDocument xmlDoc = new XmlDocument();
    // A null resolver keeps LoadXml from fetching external DTDs or entities.
    xmlDoc.XmlResolver = null;
    xmlDoc.LoadXml(InXmL);
    ListNote = xmlDoc.SelectNodes(Nodes_Path);
    NodeCount = ListNote.Count;
  }
}
