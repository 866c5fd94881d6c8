using System;

// Runs the game: reads one command a line from standard input until quit, the game's own quit or the end of input.
Session session = new Session(Console.Out);
string line;
while (!session.Ended && (line = Console.ReadLine()) != null)
{
    session.Do(line);
}
Console.WriteLine("bye");
