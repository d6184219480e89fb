/*
 * An empty MonoBehaviour that imports the Donuts namespaces but defines nothing.
 */
using UnityEngine;
using Donuts.Crypt;
using Donuts.Datas;
using Donuts.Network;


public class NetworkSampleScript : MonoBehaviour
{
}
