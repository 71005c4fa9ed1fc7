using System;
using UnityEngine;

 

//The "MainGame" object's script, found by CoinScript
[Serializable]
public class MainGame : MonoBehaviour
{
}
