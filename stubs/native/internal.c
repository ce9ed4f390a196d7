/*
 * Stand-in for the app's iOS native side, which the scripts reach through DllImport("__Internal"):
 * the ad banner, the high score screen and the leaderboard. Those services are not rebuilt; each
 * call prints what it was asked to show. Built with gcc into lib__Internal.so beside the program.
 */
#include <stdio.h>

void _showAdmob(void)
{
    printf("native: ad banner shown\n");
    fflush(stdout);
}

void _hideAdmob(void)
{
    printf("native: ad banner hidden\n");
    fflush(stdout);
}

void _showHighScoreView(const char *scoreFilePath)
{
    if (scoreFilePath == NULL) {
        printf("native: high scores: no score file\n");
    } else {
        printf("native: high scores from %s\n", scoreFilePath);
        FILE *file = fopen(scoreFilePath, "r");
        if (file != NULL) {
            char line[1024];
            while (fgets(line, sizeof line, file) != NULL) {
                fputs(line, stdout);
            }
            fclose(file);
            printf("\n");
        }
    }
    fflush(stdout);
}

void _submitGameScore(float scoreValue)
{
    printf("native: leaderboard score %.0f submitted\n", scoreValue);
    fflush(stdout);
}
