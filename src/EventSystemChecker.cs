/*
 * Creates an EventSystem with a standalone input module in Awake when the scene has none, so UI
 * elements receive pointer events.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class EventSystemChecker : MonoBehaviour
{
    void Awake()
    {
        if (!FindObjectOfType<EventSystem>())
        {
            var eventSystemParent = new GameObject("EventSystem");
            eventSystemParent.AddComponent<EventSystem>();
            var standaloneModule = eventSystemParent.AddComponent<StandaloneInputModule>();
            standaloneModule.forceModuleActive = true;
        }

    }
}
