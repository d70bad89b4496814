// Stand-in for the Google Play sign-in and leaderboard service: nothing leaves the machine; it keeps
// the best score reported and whether the player is signed in.
using System;
using UnityEngine;

public class CreateGooglePlay : MonoBehaviour
{
    public int bestScore;
    public bool signedIn = true;
    public void setScore(int score)
    {
        bestScore = Math.Max(bestScore, score);
        Console.WriteLine("Leaderboard: best score " + bestScore);
    }
    public void signOut()
    {
        signedIn = false;
        Console.WriteLine("Leaderboard: signed out");
    }
}
