/*
 * Groups three mutable integers into one reference-type record; unset fields stay zero.
 */
using UnityEngine;
using Newtonsoft.Json;

public class IntegerTriple
{
    public int First;
    public int Second;
    public int Third;
}
