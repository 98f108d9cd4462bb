// Stand-in helper for the outside services: one log of what each service was asked (printed on Console, kept for the host and tests).
using System;
using System.Collections.Generic;

namespace Services
{
	public static class ServiceLog
	{
		public static readonly List<string> Lines = new List<string>();

		public static void Write(string line)
		{
			Lines.Add(line);
			Console.WriteLine(line);
		}

		public static void Clear()
		{
			Lines.Clear();
		}
	}
}
