/*
 * Specialises the generic popup base for the sort popup and adds no members.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Jigbox;

public class SortPopup : BasePopUp<SortPopup>
{

}
