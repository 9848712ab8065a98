/*
 * Creates and starts a Host, runs it on standard input, then returns 0 as the exit code.
 */
using System;

namespace FarmGame.Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var host = new Host();
			host.Start();
			host.Run(Console.In);
			return 0;
		}
	}
}
