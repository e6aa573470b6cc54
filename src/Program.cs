using UnityEngine;

class Program
{
}
