/*
 * Plain holder for one leaderboard row, built by the table parsers and renamed in place when the
 * player changes name.
 */
using UnityEngine;

public class Highscore  {
    public string userId;
    public string username;
    public int score;

    public Highscore(string _userId, string _username, int _score) {
        userId = _userId;
        username = _username;
        score = _score;
    }

}
