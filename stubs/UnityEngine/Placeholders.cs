// Stand-in of the Unity engine (not Unity's code): namespaces the game's files import and use nothing of.
namespace UnityEngine.SceneManagement { public class SceneManager { } }
namespace UnityEngine.UI { public class Text { } }
namespace UnityEngine.EventSystems { public class EventSystem { } }
namespace UnityEngine.Audio { public class AudioMixer { } }
namespace UnityEngine.Networking { public class UnityWebRequest { } }
