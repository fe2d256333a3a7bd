/*
 * Declares an empty class with no fields, methods or behavior.
 */
using UnityEngine;
using System.Net.Sockets;


public class Bonjour {
}
