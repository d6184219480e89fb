/*
 * Scene load parameter carrying a scenario type and two list indexes; when omitted, the first
 * defaults to 0 and the second to -1.
 */
using System;
using UnityEngine;
using Donuts;
using Donuts.Common;

public class ScenarioRecollectionLoadParameter : ISceneLoadParameter
{
	public ScenarioRecollectionLoadParameter(ScenarioManager.Type type, int firstindex = 0, int secondindex = -1){
		Type = type;
		firstListIndex = firstindex;
		secondListIndex = secondindex;
	}
	public ScenarioManager.Type Type {get; private set;}
	public int firstListIndex {get; private set;}
	public int secondListIndex {get; private set;}
}
