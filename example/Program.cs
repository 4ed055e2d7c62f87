using System;
using System.Globalization;
using System.Linq;
using _Scripts.GameState;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: opens a minigame's scene, then runs the player's commands from standard input.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
const string usage = "commands: left | right | up | down | release | fire | wait SECONDS | hit Bear|Penguin|Edge|Table";
Game.Open(args.FirstOrDefault());
if (Game.Player == null)
{
    Console.WriteLine("usage: dotnet run --project example -- [bar|champagne|crane]");
    return 1;
}
show();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Game.Command(line))
    {
        show();
    }
    else
    {
        Console.WriteLine(usage);
    }
}
return 0;

// What a player would see: each shown object, its place, its turn and its shown parts.
static void show()
{
    foreach (var shown in SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.activeSelf))
    {
        var position = shown.transform.position;
        var turn = shown.GetComponent<Rigidbody2D>()?.rotation ?? 0f;
        var parts = shown.transform.Cast<Transform>().Where(part => part.gameObject.activeSelf).Select(part => part.name);
        var place = $"{shown.name} ({position.x:0.00}, {position.y:0.00})" + (turn != 0f ? $" turned {turn:0}" : "");
        Console.WriteLine(string.Join(" ", parts.Prepend(place)));
    }
    Console.WriteLine($"lives: {LifeController.Instance.lives}, scene: {SceneManager.GetActiveScene().name}");
}
