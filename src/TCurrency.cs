/*
 * A Crystal with no behaviour of its own.
 */
using UnityEngine;

public class TCurrency : Crystal {
}
