/*
 * Carries unit members, the score manager and a request builder into the result scene.
 * ParamCreator is a function, so its parameters are built when it is invoked, not when it is
 * stored.
 */
using System;
using Donuts;
using Donuts.Network;
using NetworkModel;

public class PvpResultLoadParameter : ISceneLoadParameter
{
	public PvpResultLoadParameter(UnitMember[] unitMemberList, ScoreManager score, Func<DefaultParam> param)
	{
		UnitMemberList = unitMemberList;
		ScoreManager = score;
		ParamCreator = param;
	}

	public UnitMember[] UnitMemberList { get; private set; }

	public ScoreManager ScoreManager { get; private set; }
	
	public Func<DefaultParam> ParamCreator { get; private set; }
}
