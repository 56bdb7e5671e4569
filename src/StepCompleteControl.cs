using System;
using System.Collections;
using UnityEngine;
using LitJson;


public class TopBar : MonoBehaviour
{
    
}
