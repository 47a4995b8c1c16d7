// Stand-in for the DOTween plug-in (not its code): a restart only prints that the tween
// restarted; the callbacks that a scene wires to a tween's end are sent by the host's lines.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DORestart() { Console.WriteLine("tween: " + name + " restarted"); }
        public void DORestartAllById(string id) { Console.WriteLine("tween: all with id " + id + " restarted"); }
    }

    public class DOTweenPath : MonoBehaviour
    {
        public void DORestart() { Console.WriteLine("tween: path " + name + " restarted"); }
    }
}
