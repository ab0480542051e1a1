using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's part: loads MENU, then reads one command a line from standard input and runs one frame
// after each. METHOD [ARG...] calls the scene controller's public method, as a button or toggle would;
// "type FIELD TEXT" types into MenuHandler's input field; "key Escape" presses the back key for one
// frame; "wait SECONDS" runs frames for that long; "show" prints the scene. An argument that is an
// object or a component names a scene object, as "show" prints it.
Scenes.Boot();
bool quit = false;
Application.quitting += () => quit = true;
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    MonoBehaviour controller = UnityEngine.Object.FindObjectOfType<MenuHandler>() ?? (MonoBehaviour)UnityEngine.Object.FindObjectOfType<UIManager>();
    try
    {
        switch (words[0])
        {
            case "type":
                ((InputField)controller.GetType().GetField(words[1]).GetValue(controller)).text = string.Join(" ", words.Skip(2));
                break;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Scenes.Show();
                break;
            default:
                MethodInfo method = controller.GetType().GetMethod(words[0]);
                if (method == null)
                {
                    Console.WriteLine($"no such command on {controller.GetType().Name}: {words[0]}");
                    continue;
                }
                method.Invoke(controller, BindingFlags.DoNotWrapExceptions, null, method.GetParameters()
                    .Select((p, i) => Argument(words[i + 1], p.ParameterType)).ToArray(), null);
                break;
        }
    }
    catch (Exception e)
    {
        // As Unity's console would, the error is shown and the game goes on.
        Console.WriteLine($"{line}: {e.GetType().Name}: {e.Message}");
        continue;
    }
    Engine.Frame();
}

static object Argument(string word, Type type)
{
    if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
    {
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }
    GameObject named = Engine.objects.FirstOrDefault(o => o.name == word) ?? throw new ArgumentException("no object named " + word);
    return type == typeof(GameObject) ? named : named.GetComponents<Component>().First(type.IsInstanceOfType);
}
