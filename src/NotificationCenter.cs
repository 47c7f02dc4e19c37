/*
 * Maps a notification name to components; posting a name calls the method of that name through
 * SendMessage on each registered component's GameObject. A component added twice under one name is
 * kept once. Nothing unregisters it; the only pruning is of destroyed components, when their name
 * is posted.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();

    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Destroyed observers compare equal to null and are dropped.
        list.RemoveAll(o => o == null);
        // Looping over a copy lets a receiver add observers during the post.
        foreach (Component observer in list.ToArray())
        {
            observer.SendMessage(name, SendMessageOptions.DontRequireReceiver);
        }
    }
}
