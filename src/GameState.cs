/*
 * Declares the game's four states as an enumeration, with no other logic.
 */
using UnityEngine;


public enum GameState { INIT_LEVEL, IN_GAME, END_SCREEN, IN_PAUSE };
