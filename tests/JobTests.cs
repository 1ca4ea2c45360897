/*
 * Drives a Player through the same text commands the console loop uses, then checks the shown
 * texture, camera transform, screen size, animator flag and files on disk. Start writes pictures
 * into a fresh temporary folder, points persistentDataPath at it and runs one frame. Import works
 * the real file dialog through a WinForms timer that types a name and clicks a button. Input,
 * Screen, Application and ContrronlCam hold static state, so a test that needs a known starting
 * value sets it first.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Forms = System.Windows.Forms;

public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own empty random folder.
    /// </summary>
    readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    // Each picture is as wide as its name is long.
    Player Start(params string[] pictures)
    {
        foreach (string name in pictures)
            new Bitmap(name.Length, 2).Save(Path.Combine(folder, name), ImageFormat.Jpeg);
        Application.persistentDataPath = folder;
        Player player = new Player();
        player.Run("");
        return player;
    }

    static void Import(Player player, string fileName, string button)
    {
        // The tick is meant to fire while the dialog opened by the import command is showing; it
        // stops at once so it acts only once, then fills the focused box and clicks the named
        // button.
        Forms.Timer timer = new Forms.Timer { Interval = 300 };
        timer.Tick += (sender, e) =>
        {
            timer.Stop();
            Forms.Form dialog = Forms.Application.OpenForms[0];
            dialog.ActiveControl.Text = fileName;
            dialog.Controls.OfType<Forms.Button>().First(b => b.Text == button).PerformClick();
        };
        timer.Start();
        player.Run("import");
    }

    [Fact]
    public void StartLoadsJpgThenPngAndShowsTheFirst()
    {
        Player player = Start("second.png", "one.JPG", "notes.txt");
        // "one.JPG" is 7 wide and "second.png" is 10, so the JPG comes first, the PNG second,
        // notes.txt is never shown and a third next wraps back.
        Assert.Equal(7, player.picture.sphere.mainTexture.width);
        player.Run("next");
        Assert.Equal(10, player.picture.sphere.mainTexture.width);
        player.Run("next");
        Assert.Equal(7, player.picture.sphere.mainTexture.width);

        // persistentDataPath still holds this test's pictures, yet a texture set before the first
        // frame must stay.
        Player kept = new Player();
        Texture texture = kept.picture.sphere.mainTexture = new Texture2D(1, 1);
        kept.Run("");
        Assert.Same(texture, kept.picture.sphere.mainTexture);
    }

    [Fact]
    public void ImportShowsThePictureAndSavesItAsPngOnlyWhileTheToggleIsOn()
    {
        string picture = Path.GetTempFileName() + ".jpg", saved = Path.Combine(folder, Path.GetFileName(picture));
        new Bitmap(5, 3).Save(picture, ImageFormat.Jpeg);
        Player player = Start();
        // The toggle starts on, so this first save turns saving off for the next import.
        player.Run("save");
        Import(player, picture, "Open");
        Assert.Equal(5, player.picture.sphere.mainTexture.width);
        Assert.False(File.Exists(saved));

        player.Run("save");
        Import(player, picture, "Open");
        Assert.Equal(ImageFormat.Png, Image.FromFile(saved).RawFormat);
        Texture shown = player.picture.sphere.mainTexture;
        // Cancel must leave the shown texture as it was.
        Import(player, picture, "Cancel");
        Assert.Same(shown, player.picture.sphere.mainTexture);
    }

    [Fact]
    public void NextAndBackWrapBothWays()
    {
        // next with no pictures must run without throwing.
        Start().Run("next");
        Player player = Start("a.jpg", "b.jpg", "c.jpg");
        string shown = "";
        foreach (string command in new[] { "back", "next", "next", "next", "next" })
        {
            player.Run(command);
            shown += player.picture.sphere.mainTexture.name;
        }
        // Starting at 0, back wraps to 2, then four nexts give 0, 1, 2 and 0 again.
        Assert.Equal("20120", shown);
    }

    [Fact]
    public void CameraMovesOnlyWithTheRightButtonAndEscapeQuits()
    {
        Player player = Start();
        // These axes apply during the next frame with no button held, so the camera must not move;
        // Run clears them afterwards.
        Input.axes["Vertical"] = 1;
        Input.axes["Mouse X"] = 1;
        player.Run("");
        Assert.Equal(new Vector3(), player.cam.transform.position);
        player.Run("look 10 -100");
        Assert.Equal(new Vector3(90, 50, 0), player.cam.transform.rotation.eulerAngles);
        player.Run("look 0 200");
        player.Run("move 0 1");
        // With the pitch at -90, the stub's rotation turns a forward step into a rise along y.
        Assert.Equal(new Vector3(-90, 50, 0), player.cam.transform.rotation.eulerAngles);
        Assert.Equal(0.1f, player.cam.transform.position.y, 3);
        player.Run("esc");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void SizeSwitchesBetweenTheTwoWindowSizes()
    {
        Player player = Start();
        // The flag is static and survives other tests, so it is reset to make the first size give
        // 1920 by 1080.
        ContrronlCam.ping = false;
        player.Run("size");
        Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });
        player.Run("size");
        Assert.Equal(new[] { 1366, 768 }, new[] { Screen.width, Screen.height });
    }

    [Fact]
    public void PanelIsDownOnlyOverTheUi()
    {
        Player player = Start();
        Assert.True(player.animator.GetBool("UD"));
        // Marks the pointer as over the UI for the next frame, which clears UD.
        player.Run("ui");
        Assert.False(player.animator.GetBool("UD"));
    }
}
