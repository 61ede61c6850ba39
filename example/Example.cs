using System;
using System.Linq;
using UnityEngine;

// Does the engine's part: builds the table scene as the editor would hold it, then reads commands.
public static class Example
{
    public static void BuildTable()
    {
        new GameObject("Camera").AddComponent<Camera>();
        var table = new GameObject("Table");
        var counting = table.AddComponent<BallsCounting>();
        var menu = new GameObject("Menu");
        var endMenu = new GameObject("EndMenu");
        endMenu.SetActive(false);
        // Each sound is its own object named after it, shared by the cue ball and every numbered
        // ball, so its played flag cannot tell which script played it.
        AudioSource cueHit = Sound("CueHit"), hitEdge = Sound("HitEdge"), hitBall = Sound("HitBall"), hitHoles = Sound("HitHoles");

        var cueBall = Ball("CueBall");
        cueBall.SetActive(false); // until the Start button
        cueBall.AddComponent<LineRenderer>();
        cueBall.AddComponent<CueController>();
        var shot = cueBall.AddComponent<DragShotCueBall>();
        shot.CueHit = cueHit;
        shot.HitEdge = hitEdge;
        shot.HitBall = hitBall;
        shot.HitHoles = hitHoles;
        shot.cueCursor = new Texture2D(32, 32); // blank placeholder art
        shot.MinPower = new Vector2(-2, -2);
        shot.MaxPower = new Vector2(2, 2);

        counting.cueBall = cueBall;
        counting.endMenu = endMenu;
        var buttons = menu.AddComponent<ButtonController>();
        buttons.Menu = menu;
        buttons.CueBall = cueBall;

        // numberOfBalls is read as BallsCounting stands before any script starts, since
        // AddComponent sends no message.
        for (int i = 1; i <= counting.numberOfBalls; i++)
        {
            var ball = Ball("Ball" + i);
            var controller = ball.AddComponent<BallController>();
            controller.poolTable = table;
            controller.HitEdge = hitEdge;
            controller.HitBall = hitBall;
            controller.HitHoles = hitHoles;
            // Engine.Collide walks a ball's components in the order they were added, which is what
            // puts BallController ahead of BlackBall.
            if (i == 8) // the black, after its BallController so the count is lowered first
            {
                var black = ball.AddComponent<BlackBall>();
                black.poolTable = table;
                black.cueBall = cueBall;
                black.endMenu = endMenu;
            }
        }
        // Edge and Hole carry a collider but no Rigidbody2D, so Engine.Touch accepts them but
        // swaps no velocity, and having no script they receive nothing themselves.
        new GameObject("Edge") { tag = "Edge" }.AddComponent<CircleCollider2D>();
        new GameObject("Hole") { tag = "Holes" }.AddComponent<CircleCollider2D>();
    }

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

    static GameObject Ball(string name)
    {
        var ball = new GameObject(name) { tag = "Balls" };
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<Rigidbody2D>();
        return ball;
    }

    /// <summary>
    /// With no such name, First throws InvalidOperationException, which Main reports as an unknown
    /// command.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    // The left button pressed at one screen point for a frame, released at another.
    static void Drag(float x1, float y1, float x2, float y2)
    {
        Engine.Pointer(x1, y1, true);
        Engine.Frame();
        Engine.Pointer(x2, y2, false);
    }

    static void Main()
    {
        Engine.Scenes[0] = BuildTable;
        Engine.Load(0);
        string line;
        // quitRequested is checked before each read, so a command that sets it still gets its
        // status line and then ends the loop.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
                Console.WriteLine(Status());
            }
            catch (Exception e) when (e is IndexOutOfRangeException or FormatException or InvalidOperationException)
            {
                Console.WriteLine($"unknown command: {line}");
            }
        }
    }

    // Runs one command, then one more frame.
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float At(int i) => float.Parse(words[i]);
        switch (words[0])
        {
            case "start": Find("Menu").GetComponent<ButtonController>().StartButton(); break;
            case "quit": Find("Menu").GetComponent<ButtonController>().OnApplicationQuit(); break;
            case "drag": Drag(At(1), At(2), At(3), At(4)); break;
            case "click": Drag(At(1), At(2), At(1), At(2)); break;
            case "hit": Engine.Touch(Find(words[1]), Find(words[2])); break;
            // wait 100 advances 101 frames with the one after the switch; zero or a negative count
            // leaves just that one.
            case "wait": for (int n = int.Parse(words[1]); n > 0; n--) Engine.Frame(); break;
            default: throw new FormatException();
        }
        // This frame delivers a release left by Drag and carries out any scene load requested
        // through SceneManager during the command.
        Engine.Frame();
    }

    static string Status()
    {
        var cueBall = Find("CueBall");
        var body = cueBall.GetComponent<Rigidbody2D>();
        string Shown(bool shown) => shown ? "shown" : "hidden";
        var moving = Engine.Objects.Where(o => o.GetComponent<BallController>()?.isMoving == true).Select(o => o.name);
        return $"balls {Find("Table").GetComponent<BallsCounting>().numberOfBalls}" +
            $" | cue ball {Shown(cueBall.activeSelf && cueBall.GetComponent<SpriteRenderer>().enabled)}" +
            $" at {cueBall.transform.position} velocity {body.velocity} | moving: {string.Join(' ', moving)}" +
            $" | menu {Shown(Find("Menu").activeSelf)}, end menu {Shown(Find("EndMenu").activeSelf)}" +
            $" | cursor {(Cursor.texture == null ? "default" : "cue")}";
    }
}
