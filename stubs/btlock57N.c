/* Stand-in for the Hoist encoder's btlock57N.dll (a device): the card in the encoder is the file named by dataSource. */
#include <stdio.h>

int DBWrite_Guest_Card(const char *ip, int port, unsigned char dataBaseType, const char *doorId, const char *suitdoor,
    const char *pubDoor, const char *beginTime, const char *endTime, const char *dataSource, const char *userId,
    const char *password)
{
    FILE *card = fopen(dataSource, "w");
    if (!card)
        return 7;
    fprintf(card, "%s\n%s\n%s\n", doorId, beginTime, endTime);
    fclose(card);
    return 0;
}

int DBRead_Guest_Card(const char *ip, int port, unsigned char dataBaseType, char *doorId, const char *suitdoor,
    const char *pubDoor, char *beginTime, char *endTime, const char *dataSource, const char *userId,
    const char *password)
{
    FILE *card = fopen(dataSource, "r");
    if (!card)
        return 2;
    fscanf(card, "%s %s %s", doorId, beginTime, endTime);
    fclose(card);
    return 0;
}
