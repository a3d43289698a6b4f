using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example's start does, in this process: each static of the engine stand-in and of the game
// set back as for a new run, and what the run prints captured.
public class Play
{
	readonly StringWriter output = new StringWriter();
	readonly Game game;
	int read;

	public Play(bool android = false)
	{
		foreach (Type type in new[] { typeof(Engine), typeof(mainMenu) }.SelectMany(t => t.Assembly.GetTypes())
			.Where(t => !t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute))))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if (type.TypeInitializer != null)
				Rerun(type.TypeInitializer);
		}
		Console.SetOut(output);
		game = new Game(android);
	}

	// Reflection will not run a static initializer twice; a call from emitted code does.
	static void Rerun(ConstructorInfo initializer)
	{
		DynamicMethod call = new DynamicMethod("rerun", null, Type.EmptyTypes, initializer.Module, true);
		ILGenerator code = call.GetILGenerator();
		code.Emit(OpCodes.Call, initializer);
		code.Emit(OpCodes.Ret);
		call.CreateDelegate<Action>()();
	}

	// Runs the commands; returns what was printed since the last call (the first time, the start's lines too).
	public string Do(params string[] commands)
	{
		foreach (string command in commands)
			game.Run(command);
		string printed = output.ToString().Substring(read);
		read += printed.Length;
		return printed;
	}

	public static bool Drawn(string name)
	{
		return GUI.drawn.Any(d => d.name == name);
	}

	// A server on this machine that answers one request with the body; its address, to set as the proxy.
	public static string Serve(string body)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader request = new StreamReader(stream);
				while (!string.IsNullOrEmpty(request.ReadLine())) { }
				byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
				stream.Write(reply, 0, reply.Length);
			}
			listener.Stop();
		});
		return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
	}
}
