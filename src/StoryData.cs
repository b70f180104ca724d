/*
 * Holds one story line as strings (background, speaker name, character, position, facing, line
 * type and text), plus parallel answer and answer-action arrays for choice lines. The short
 * constructor leaves both arrays empty.
 */
using System;
using UnityEngine;

public class StoryData
{
		/// <summary>
		/// StoryScript treats the literal "null" in these fields as an absent value.
		/// </summary>
		public string Background = string.Empty;
		public string Name = string.Empty;
		public string Character = string.Empty;
		public string Position = string.Empty;
		public string LookAt = string.Empty;
		public string Type = string.Empty;
		public string Content = string.Empty;

		/// <summary>
		/// Answer and AnswerDo are read by the same index, so entry i of one belongs with entry i
		/// of the other.
		/// </summary>
		public string[] Answer = new string[0];
		public string[] AnswerDo = new string[0];

		public StoryData (string InBG, string InName, string InChara, string InPos, string InLook, string InType, string InCon, string[] InAns, string[] InAnsDo)
		{
				Background = InBG;

				Name = InName;
				Character = InChara;
				Position = InPos;
				LookAt = InLook;

				Type = InType;
				Content = InCon;

				Answer = InAns;
				AnswerDo = InAnsDo;
		}

		public StoryData (string InBG, string InName, string InChara, string InPos, string InLook, string InType, string InCon)
		{
				Background = InBG;

				Name = InName;
				Character = InChara;
				Position = InPos;
				LookAt = InLook;

				Type = InType;
				Content = InCon;

				Answer = new string[0];
				AnswerDo = new string[0];
		}
}
