using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes as its program does: loads one, holds keys for frames, clicks.
/// </summary>
static class Play
{
    public static void Load(int buildIndex)
    {
        Time.timeScale = 1;
        Application.hasQuit = false;
        Scenes.Load(buildIndex);
        Engine.Frame();
    }

    public static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(keys);
    }

    public static void Click(string name)
    {
        Get<Button>(name).onClick.Invoke();
        Engine.Frame();
    }

    // A particle of the turret's bullet system hits the object.
    public static void Hit(GameObject target) => target.SendMessage("OnParticleCollision", Find("bullets"));

    public static int BuildIndex => SceneManager.GetActiveScene().buildIndex;
    public static GameObject Find(string name) => Scenes.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static int CountActive(string name) =>
        Object.FindObjectsOfType(typeof(Transform)).Count(t => ((Transform)t).gameObject.name == name);

    public static void Place(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);

    // A fall as gravity would give it: the player comes down onto the turret at that speed.
    public static void FallOnTurret(Player_Main main, float speed)
    {
        main.Rigidbody2D.velocity = new Vector2(0, -speed);
        Place("player", 0, 6.5f);
        Frames(1);
    }

    // Walks right from the start to the square block and takes it.
    public static Player_Main TakeSquare()
    {
        Frames(20, KeyCode.D);
        Frames(1, KeyCode.J);
        return Get<Player_Main>("player");
    }
}
