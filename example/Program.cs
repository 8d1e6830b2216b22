// Does Unity's part for the scripts on the stand-in of stubs/: loads the scenes, feeds the keys
// read from standard input and runs the frames, then prints what the screen would show.
// A line: key names to hold and a number of frames (1 if none), "click NAME" or "hit NAME".
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Load(0);
Show();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    if (line.StartsWith("click "))
    {
        Scenes.Find(line[6..])?.GetComponent<Button>()?.onClick.Invoke();
        Engine.Frame();
    }
    else if (line.StartsWith("hit "))
    {
        // The particles' part: each playing bullet system hits the object named.
        GameObject target = Scenes.Find(line[4..]);
        foreach (ParticleSystem bullets in All<ParticleSystem>().Where(p => p.isPlaying && p.gameObject.CompareTag("bullet")))
            target?.SendMessage("OnParticleCollision", bullets.gameObject);
        Engine.Frame();
    }
    else
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = words.Length > 0 && int.TryParse(words[^1], out int count) ? count : 1;
        KeyCode[] keys = words.Where(w => Enum.IsDefined(typeof(KeyCode), w)).Select(Enum.Parse<KeyCode>).ToArray();
        for (int i = 0; i < frames; i++)
            Engine.Frame(keys);
    }
    Show();
}

static void Show()
{
    Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}");
    foreach (SpriteRenderer r in All<SpriteRenderer>().Where(r => r.enabled && r.sprite))
    {
        string color = r.color == Color.white ? "" : $" {r.color}";
        Console.WriteLine($"  {r.gameObject.name} ({r.transform.position.x:0.##}, {r.transform.position.y:0.##}) {r.sprite.name}{color}");
    }
    foreach (Text text in All<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
        Console.WriteLine($"  \"{text.text}\"");
    Console.WriteLine($"  buttons: {string.Join(", ", All<Button>().Select(b => b.gameObject.name))}");
    Console.WriteLine($"  playing: {string.Join(", ", All<ParticleSystem>().Where(p => p.isPlaying).Select(p => p.gameObject.name))}");
    Console.WriteLine($"  highlighted: {string.Join(", ", All<Animator>().Where(a => a.GetBool("selected")).Select(a => a.gameObject.name))}");
}

static IEnumerable<T> All<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();
