/*
 * Reads a story XML through the LoadXML base and turns each Story/StoryData node into a StoryData.
 * Name and Content hold numeric text ids resolved with Language.GetText, except a Content of
 * "null", which is kept as is. Answer children become two parallel arrays: answer texts and their
 * next targets.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LoadXML_Story : LoadXML
{
    List<StoryData> OutData = new List<StoryData>();

    public List<StoryData> GetDataByName(string InDataName)
    {
        // Every StoryData node under Story is read into a new list, so each call returns only
        // that file's lines.
        OutData = new List<StoryData>();
        // WashData reads ListNote, which it expects to be filled by these two calls, so the order
        // holds.
        this.SetNodes_Path("Story/StoryData");
        ReadFile(InDataName);
        WashData();
        return OutData;
    }

    public void WashData()
    {
        for (var i = 0; i < ListNote.Count; i++)
        {
            XmlNode node = ListNote.Item(i);
            // SelectSingleNode gives null for a missing child, so every node needs Background,
            // Name, Character, Position, LookAt, Type and Content.
            string Background = (node.SelectSingleNode("Background")).InnerText;
            Debug.Log(node.SelectSingleNode("Name").InnerText);
            // Name has no "null" exception, so non-numeric text makes int.Parse throw.
            int NameNum = int.Parse(node.SelectSingleNode("Name").InnerText);
            string Name = Language.GetText(NameNum);
            string Character = (node.SelectSingleNode("Character")).InnerText;
            string Position = (node.SelectSingleNode("Position")).InnerText;
            string LookAt = (node.SelectSingleNode("LookAt")).InnerText;
            string Type = (node.SelectSingleNode("Type")).InnerText;
            string Content = node.SelectSingleNode("Content").InnerText;
            if (Content != "null")
            {
                int ContentNum = int.Parse(node.SelectSingleNode("Content").InnerText);
                Content = Language.GetText(ContentNum);
            }
            //選擇肢節點
            XmlNodeList QList = node.SelectNodes("Answer");
            // Sized by the answer count; a node with no Answer gives empty arrays.
            string[] AList = new string[QList.Count];
            string[] NextAList = new string[QList.Count];
            for (var j = 0; j < QList.Count; j++)
            {
                XmlNode AnsNode = QList.Item(j);
                // "null" fills both arrays; otherwise the target is the first attribute, so
                // <Answer x="12">Yes</Answer> gives "Yes" and "12".
                if (AnsNode.InnerText == "null")
                {
                    AList[j] = "null";
                    NextAList[j] = "null";
                }
                else
                {
                    AList[j] = AnsNode.InnerText;
                    NextAList[j] = AnsNode.Attributes[0].Value;
                }
            }
            OutData.Add(new StoryData(Background, Name, Character, Position, LookAt, Type, Content, AList, NextAList));
        }
    }
}
