/*
 * Returns the GameObjects of every Transform under a component, leaving out the component's own
 * object, and includes inactive ones only on request.
 */
using UnityEngine;
using System.Linq;

public static class ComponentExtensions {
  public static GameObject[] GetChildren(this Component self, bool includeInactive = false) {
    return self.GetComponentsInChildren<Transform>(includeInactive)
      .Where(c => c != self.transform)
      .Select(c => c.gameObject)
      .ToArray();
  }
}
