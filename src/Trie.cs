using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The banned-word filter for chat, mail and names: a character trie of the words in the text
/// asset UnlawfulWords (one word a line), loaded on first use. Matching ignores case.
/// </summary>
public class Trie
{
	class Node
	{
		public Dictionary<char, Node> next = new Dictionary<char, Node>();
		public bool isWordEnd;
	}

	static Trie instance;

	Node root = new Node();

	public static Trie getInstanse()
	{
		if (instance == null)
		{
			instance = new Trie();
			TextAsset words = Resources.Load("UnlawfulWords") as TextAsset;
			if (words != null)
			{
				foreach (string word in words.text.Split('\n'))
				{
					instance.add(word.Trim());
				}
			}
		}
		return instance;
	}

	void add(string word)
	{
		if (word.Length == 0)
		{
			return;
		}
		Node node = root;
		foreach (char c in word)
		{
			char k = char.ToLowerInvariant(c);
			Node child;
			if (!node.next.TryGetValue(k, out child))
			{
				child = new Node();
				node.next[k] = child;
			}
			node = child;
		}
		node.isWordEnd = true;
	}

	/// <summary>
	/// The length of the longest banned word that starts at text[start], 0 if none does.
	/// </summary>
	int matchAt(string text, int start)
	{
		Node node = root;
		int len = 0;
		for (int i = start; i < text.Length; i++)
		{
			if (!node.next.TryGetValue(char.ToLowerInvariant(text[i]), out node))
			{
				break;
			}
			if (node.isWordEnd)
			{
				len = i - start + 1;
			}
		}
		return len;
	}

	/// <summary>
	/// The text with each character of every banned word replaced by '*'.
	/// </summary>
	public string filter(string s)
	{
		char[] chars = s.ToCharArray();
		for (int i = 0; i < s.Length; i++)
		{
			int len = matchAt(s, i);
			for (int j = 0; j < len; j++)
			{
				chars[i + j] = '*';
			}
		}
		return new string(chars);
	}

	public bool isUnlawful(string s)
	{
		for (int i = 0; i < s.Length; i++)
		{
			if (matchAt(s, i) > 0)
			{
				return true;
			}
		}
		return false;
	}
}
