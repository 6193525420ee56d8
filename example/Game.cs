// The start: plays the engine's part. It builds the Menu and Level scenes in code, runs one frame
// for each line of standard input and prints what the screen shows after it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The static fields point at the objects the scene builders make, so Screen and the tests can
/// reach them; they keep their values when another scene is loaded.
/// </summary>
public static class Game
{
    /// <summary>
    /// Both scene builders assign this button, and Step sends every "load" line through it, so
    /// Start must run before the first Step.
    /// </summary>
    public static BtnLoadsScene button;
    public static GameObject nuko, npc, gate, talkBubble, dialoguePanel;
    public static Transform cam;
    public static TPMPlayerMove player;
    public static Nuko_Collision interaction;
    public static BringBackShadow tree;
    public static Slider shadowSlider, paintSlider;
    public static DialogueScript[] panels;

    public static void Main()
    {
        Start();
        // ReadLine gives null at the end of input, which ends the loop; each line is one Step and
        // prints one screen.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Step(line));
        }
    }

    /// <summary>Registers the scenes in the build settings and loads the Menu.</summary>
    public static void Start()
    {
        SceneManager.buildSettings["Menu"] = () => button = Make("Button", 0, 0).AddComponent<BtnLoadsScene>();
        SceneManager.buildSettings["Level"] = BuildLevel;
        // The builder registered for the scene runs inside this call, so the Menu's button exists
        // as soon as Start returns.
        SceneManager.LoadScene("Menu");
    }

    public static string Step(string line)
    {
        // Because empty entries are dropped, runs of spaces are harmless, and an empty line gives
        // no words: one frame with no keys and no mouse.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A load line runs no frame, so the screen is read straight after the button handles the
        // name.
        if (words.Length == 2 && words[0] == "load")
        {
            button.LoadScene(words[1]);
            return Screen();
        }
        // A first word that starts with a digit sets the frame count, for example "50 W" runs 50
        // frames; otherwise one frame runs. "0" runs none and only prints the screen.
        int frames = words.Length > 0 && char.IsDigit(words[0][0]) ? int.Parse(words[0]) : 1;
        // Words that start with a capital letter are KeyCode names, for example "Return". They
        // stay held for every frame of the line, so only the first frame sees a key-down. The same
        // key on the next line counts as still held.
        KeyCode[] keys = words.Where(w => char.IsUpper(w[0])).Select(Enum.Parse<KeyCode>).ToArray();
        // Takes the text after the three-character prefix of the first matching word, so "mx=100"
        // gives 100; with no such word the value is 0.
        float Mouse(string axis) => words.Where(w => w.StartsWith(axis)).Select(w => float.Parse(w[3..])).FirstOrDefault();
        float mouseX = Mouse("mx="), mouseY = Mouse("my=");
        for (int i = 0; i < frames; i++)
        {
            // Each frame is a fixed 0.02 s, so 50 frames advance Time.time by one second.
            PlayerLoop.RunFrame(0.02f, keys, mouseX, mouseY);
        }
        return Screen();
    }

    static string Screen()
    {
        string scene = SceneManager.activeSceneName;
        if (scene != "Level")
        {
            return scene;
        }
        // Panels are children of dialoguePanel, so a panel counts here only while the dialogue
        // panel is shown as well.
        GameObject panel = panels.FirstOrDefault(p => p.gameObject.activeInHierarchy)?.gameObject;
        return $"{scene} t={Time.time:F2} nuko={nuko.transform.position} move={player.enabled} cam={cam.position}"
            + (talkBubble.activeSelf ? " bubble" : "")
            + (panel != null ? $" \"{panel.GetComponent<Text>().text}\" blips={panel.GetComponent<AudioSource>().oneShotsPlayed}" : "")
            + (paintSlider.gameObject.activeSelf ? $" paint={paintSlider.value:F2}" : "")
            + (shadowSlider.gameObject.activeSelf ? $" shadowbar={shadowSlider.value:F2}/{shadowSlider.maxValue}" : "")
            + $" painted={interaction.shadowsPainted} shadows={npc.GetComponent<Renderer>().shadowCastingMode}/{tree.myMesh.shadowCastingMode}/{tree.meshes[0].shadowCastingMode}"
            + $" brush={string.Join(",", interaction.brushPart.triggers)} sound={interaction.GetComponent<AudioSource>().isPlaying} gate={gate.activeSelf}";
    }

    /// <summary>
    /// The position is local, so with a parent, x and z are offsets from it; y is always 0.
    /// </summary>
    static GameObject Make(string name, float x, float z, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, 0, z);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The order matters: player and dialoguePanel must exist before Panel and Shadow run, since
    /// both copy these static fields into the new scripts.
    /// </summary>
    static void BuildLevel()
    {
        nuko = Make("Nuko", 0, 0);
        nuko.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
        player = nuko.AddComponent<TPMPlayerMove>();
        player.Speed = 5;
        // The 2x2x2 interaction box is larger than Nuko's own box, and its overlaps deliver
        // trigger messages to the Nuko_Collision on the same object.
        GameObject coll = Make("InteractionColl", 0, 0, nuko);
        coll.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        coll.AddComponent<AudioSource>();
        interaction = coll.AddComponent<Nuko_Collision>();
        interaction.brushPart = Make("Brush", 0, 0, nuko).AddComponent<Animator>();

        player.Cam = cam = Make("Main Camera", 0, -10).transform;
        TPMCameraMove cameraMove = cam.gameObject.AddComponent<TPMCameraMove>();
        cameraMove.lookAt = cameraMove.Player = nuko.transform;
        // 1 << 8 is 256, a mask for layer 8 only, which is the wall's layer.
        cameraMove.collisionLayer = 1 << 8;
        GameObject wall = Make("Wall", -5, -5);
        wall.layer = 8;
        wall.AddComponent<Collider>().size = new Vector3(2, 4, 2);

        interaction.talkBubble = talkBubble = Make("TalkBubble", 0, 0, null, false);
        interaction.shadowSlider = shadowSlider = Make("ShadowSlider", 0, 0, null, false).AddComponent<Slider>();
        interaction.shadowPaintSlider = paintSlider = Make("PaintSlider", 0, 0, null, false).AddComponent<Slider>();
        // maxValue must be set before value, since value is clamped to the current maximum; in the
        // other order, 7 would be cut to the default 1.
        paintSlider.maxValue = 7;
        paintSlider.value = 7;
        dialoguePanel = Make("DialoguePanel", 0, 0, null, false);
        // Hello chains to Ask. Ask ends the talk, shows the paint slider and hides the gate.
        // Thanks is shown by the Npc's shadow script.
        panels = new[] { Panel("Hello", "Hello, Nuko!"), Panel("Ask", "Please paint my shadow back."), Panel("Thanks", "Thank you!") };
        panels[0].isThereNextPanel = true;
        panels[0].nextPanel = panels[1].gameObject;
        panels[1].isLastPanel = panels[1].unlocksShadowPaint = panels[1].hasColliderToDisable = panels[2].isLastPanel = true;
        panels[1].shadowPaintSlider = paintSlider.gameObject;
        panels[1].colliderToDisable = gate = Make("Gate", 0, 12);
        gate.AddComponent<Collider>();

        // The Npc's default 1x1x1 box overlaps the interaction box while |6 − z| * 2 < 1 + 2, that
        // is while Nuko's z is within 1.5 of 6; at z = 5 they overlap, at z = 3 they don't.
        panels[1].shadowUnlockNpc = npc = Make("Npc", 0, 6);
        NpcScript npcScript = npc.AddComponent<NpcScript>();
        npcScript.dialoguePanel = dialoguePanel;
        npcScript.dialogueText = panels[0].gameObject;
        npcScript.nuko = player;
        BringBackShadow npcShadow = Shadow(npc, "Npc");
        npcShadow.opensDialogue = true;
        npcShadow.dialogueText = panels[2].gameObject;

        tree = Shadow(Make("Tree", 6, 0), "BringShadow");
        tree.hasMultipleMeshes = true;
        tree.meshes = new[] { Mesh(Make("Leaves", 0, 0, tree.gameObject)) };
        // The bucket at x = −6 is reached by walking left from the start.
        Make("Bucket", -6, 0).AddComponent<Collider>().gameObject.tag = "PaintBucket";
        // A fresh button for the Level, so load lines still work here.
        button = Make("Button", 0, 0).AddComponent<BtnLoadsScene>();
    }

    /// <summary>
    /// Each panel is created hidden under dialoguePanel, with its own Text, typewriter and blip
    /// AudioSource.
    /// </summary>
    static DialogueScript Panel(string name, string text)
    {
        GameObject o = Make(name, 0, 0, dialoguePanel, false);
        o.AddComponent<Text>();
        TypewriterEffect typewriter = o.AddComponent<TypewriterEffect>();
        typewriter.fullText = text;
        typewriter.soundObj = o.AddComponent<AudioSource>();
        typewriter.sound = new AudioClip();
        DialogueScript dialogue = o.AddComponent<DialogueScript>();
        dialogue.dialoguePanel = dialoguePanel;
        dialogue.nuko = player;
        return dialogue;
    }

    static BringBackShadow Shadow(GameObject o, string tag)
    {
        o.tag = tag;
        o.AddComponent<Collider>();
        BringBackShadow shadow = o.AddComponent<BringBackShadow>();
        shadow.myMesh = Mesh(o);
        shadow.nuko = player;
        shadow.dialoguePanel = dialoguePanel;
        return shadow;
    }

    /// <summary>
    /// Starts with shadows Off, so a restored shadow shows as the change from Off to On.
    /// </summary>
    static Renderer Mesh(GameObject o)
    {
        Renderer mesh = o.AddComponent<Renderer>();
        mesh.shadowCastingMode = ShadowCastingMode.Off;
        return mesh;
    }
}
