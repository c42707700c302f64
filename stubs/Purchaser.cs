// Stand-in for billing (Purchaser): the type only; nothing is bought.
using UnityEngine;

public class Purchaser : MonoBehaviour { }
