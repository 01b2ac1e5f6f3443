// The Unity player's part for this game, as the scenes are not written: the bundle id, the lobby and
// a demo level built in code, and frames run from typed commands (see README).
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const string BundleId = "com.pinchsize.pillars";
Application.identifier = BundleId;
Host.AddScene(BuildLobby);
Host.AddScene(BuildLevel);
Host.AddScene(BuildLevel);
SceneManager.LoadScene(0);
Host.Frame();

string line;
while (!Host.quit && (line = System.Console.ReadLine()) != null)
{
    var words = line.Split('#')[0].Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    switch (words[0])
    {
        case "touch":
            Host.Frame(words.Skip(1).Select((word, finger) => Touch(word, finger)).ToArray());
            break;
        case "tap":
            if (!Host.Press(words[1])) System.Console.WriteLine("no active object " + words[1]);
            break;
        case "wait":
            Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            break;
        case "print":
            var go = Host.Find(words[1]);
            var text = go?.GetComponent<Text>();
            System.Console.WriteLine(go == null ? "no object " + words[1]
                : $"{words[1]}: active {go.activeInHierarchy}, position {go.transform.position}, scale {go.transform.localScale}"
                  + (text == null ? "" : $", text \"{text.text}\""));
            break;
        default:
            System.Console.WriteLine("unknown command " + words[0]);
            break;
    }
}

// P:X,Y with P one of B, M, S, E.
static Touch Touch(string word, int finger)
{
    var parts = word.Split(':', ',');
    var phase = new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary, TouchPhase.Ended }["BMSE".IndexOf(parts[0])];
    var position = new Vector2(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
    return new Touch { fingerId = finger, phase = phase, position = position };
}

static GameObject Child(GameObject parent, string name)
{
    var go = new GameObject(name);
    go.transform.SetParent(parent.transform);
    return go;
}

static GameObject Box(string name, Vector3 position, Vector3 scale)
{
    var go = new GameObject(name);
    go.transform.position = position;
    go.transform.localScale = scale;
    go.AddComponent<BoxCollider>();
    return go;
}

static void BuildLobby()
{
    var lobby = new GameObject("Lobby");
    lobby.AddComponent<LabbyUIManager>().identifier = BundleId;
    for (int i = 0; i < 3; i++) Child(lobby, "Page" + i).SetActive(i == 0);
    foreach (var (name, zh, en) in new[] { ("StartGame", "开始游戏", "Start Game"), ("ContinueGame", "继续游戏", "Continue"), ("QuitGame", "退出游戏", "Quit") })
    {
        var button = Child(lobby, name);
        button.AddComponent<Text>().text = zh;
        button.AddComponent<Langue>().en = en;
    }
    // GameManager keeps itself across loads, so a later lobby makes no second one.
    if (Object.FindObjectOfType<GameManager>() == null)
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.ADControl = manager.gameObject.AddComponent<ADControl>();
        manager.BlackCircle = Child(manager.gameObject, "BlackCircle").transform;
        manager.BlackCircle.localScale = Vector3.zero;
    }
}

// Pillars stand at x = -2, 0, 2 (z = -3), their targets at the same x (z = 3); targets take sizes 0, 1, 2.
static void BuildLevel()
{
    var rig = new GameObject("CameraRig");
    var camera = Child(rig, "Camera").AddComponent<Camera>();
    camera.orthographicSize = 6;
    camera.transform.localPosition = new Vector3(0, 20, 0);
    Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
    var touch = new GameObject("TouchControl").AddComponent<TouchControl>();
    touch.rotateY = rig.transform;
    touch.dragXSpeed = 5;

    var ui = new GameObject("GameUI");
    ui.AddComponent<GameUIManager>().hint = "Pinch a held pillar to resize it: each target takes one size.";
    Child(ui, "HintButton");
    Child(ui, "HintText").AddComponent<Text>().text = "";
    Child(ui, "Menu");
    var mask = Child(ui, "Mask");
    mask.SetActive(false);
    foreach (var name in new[] { "Labby", "Music", "Reset", "Close" }) Child(mask, name);

    var sizes = new[] { new Vector3(0.4f, 1, 0.4f), new Vector3(0.6f, 1.5f, 0.6f), new Vector3(0.8f, 2, 0.8f) };
    for (int i = 0; i < 3; i++)
    {
        var pillar = Box("Pillar" + (i + 1), new Vector3(2 * i - 2, 0.75f, -3), sizes[1]);
        var operation = pillar.AddComponent<CommonOperation>();
        operation.scaleVec3 = sizes;
        operation.currentSize = 1;
        pillar.AddComponent<Rigidbody>();
        var target = Box("Target" + (i + 1), new Vector3(2 * i - 2, 1, 3), new Vector3(1.5f, 4, 1.5f));
        target.GetComponent<BoxCollider>().isTrigger = true;
        var trigger = target.AddComponent<PillarTrigger>();
        trigger.TriggerName = "Pillar";
        trigger.TakeSize = i;
    }
}
