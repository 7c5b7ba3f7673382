// Stand-in for the game client.
using UnityEngine;

namespace MobileGameDemo;

public class GameManager : MonoBehaviour
{
    void Start() => Debug.Log("Game started");
}
