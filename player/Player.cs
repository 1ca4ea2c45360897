// The host's part: builds the scene, runs its frames, turns typed commands into input, prints the state.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Index order matters: the constructor and Run reach the camera, sphere and UI objects by
    /// positions 0, 1 and 2, and every frame runs the whole array.
    /// </summary>
    public readonly GameObject[] scene = { new GameObject("Main Camera"), new GameObject("Sphere"), new GameObject("UI"), new GameObject("Chuang") };
    public readonly ContrronlCam cam;
    public readonly LoadPicture picture;
    public readonly Animator animator;

    public Player()
    {
        cam = scene[0].AddComponent<ContrronlCam>();
        cam.tog = new GameObject("Toggle").AddComponent<Toggle>();
        // The save toggle starts on; the save command flips it and then calls ChangeToggle so the
        // camera code sees the new state.
        cam.tog.isOn = true;
        picture = scene[1].AddComponent<LoadPicture>();
        // The sphere needs a material before any frame so the picture code has a mainTexture slot
        // to fill; Run prints none while it is still null.
        picture.sphere = new Material();
        animator = scene[2].AddComponent<Animator>();
        scene[2].AddComponent<UpandDown>().UI = scene[2];
        scene[3].AddComponent<Chuang>();
        // The ui command flips this object's flag, so it has to exist before the first Run.
        EventSystem.current = new EventSystem();
    }

    [STAThread]
    static void Main(string[] args)
    {
        // An optional first argument picks the data folder, created if missing, and must be set
        // before the Player is built.
        if (args.Length > 0)
            Application.persistentDataPath = Directory.CreateDirectory(args[0]).FullName;
        Player player = new Player();
        // An empty line matches no command, so this only runs the first frame, the one where Start
        // is called.
        player.Run("");
        string line;
        // Reads commands until standard input ends or Application.Quit has set quitting.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
            player.Run(line);
    }

    public void Run(string line)
    {
        string[] words = line.Split(' ');
        if (words[0] == "import")
            picture.addhead();
        else if (words[0] == "next" || words[0] == "back")
            picture.ChangePic(words[0] == "next" ? "R" : "L");
        else if (words[0] == "save")
        {
            cam.tog.isOn = !cam.tog.isOn;
            cam.ChangeToggle();
        }
        else if (words[0] == "size")
            cam.PingMu();
        else if (words[0] == "ui")
            EventSystem.current.pointerOverGameObject = !EventSystem.current.pointerOverGameObject;
        else if (words[0] == "esc")
            Input.held.Add(KeyCode.Escape);
        else if (words[0] == "look" || words[0] == "move")
        {
            // look and move need two numbers after the word; for example, look 10 -100 holds
            // button 1 with Mouse X at 10 and Mouse Y at -100.
            Input.held.Add(1);
            Input.axes[words[0] == "look" ? "Mouse X" : "Horizontal"] = float.Parse(words[1]);
            Input.axes[words[0] == "look" ? "Mouse Y" : "Vertical"] = float.Parse(words[2]);
        }
        MonoBehaviour.RunFrame(scene);
        // Input lasts exactly one frame: held keys and axes are cleared right after it, so the
        // next line starts with nothing pressed.
        Input.held.Clear();
        Input.axes.Clear();
        Texture shown = picture.sphere.mainTexture;
        Console.WriteLine($"picture {(shown == null ? "none" : $"{shown.name} {shown.width}x{shown.height}")} | camera {cam.transform.position} turned "
            + $"{cam.transform.rotation.eulerAngles} | UD {animator.GetBool("UD")} | screen {Screen.width}x{Screen.height} | save {ContrronlCam.toggle}");
    }
}
