/*
 * Base comparer for GameObjects: every pair compares equal and the label is empty until a subclass
 * overrides these virtual members.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseHierarchySort : IComparer<GameObject> {
  public virtual GUIContent content {
    get {
      return GUIContent.none;
    }
  }

  public virtual int Compare(GameObject lhs, GameObject rhs) {
    return 0;
  }
}
