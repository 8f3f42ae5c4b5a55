/*
 * Stand-in for the Windows system library advapi32.dll, for running under
 * Mono on other systems.  It holds only the calls that SIDProcessor makes to
 * name the World SID: ConvertStringSidToSid, GetLengthSid and
 * LookupAccountSid.  Errors are reported through errno, which Mono reads as
 * the last Win32 error.
 */
#include <errno.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NONE_MAPPED 1332
#define ERROR_INVALID_SID 1337

#define SID_MAX_SUB_AUTHORITIES 15
#define SID_TYPE_WELL_KNOWN_GROUP 5

/* The binary SID layout, as Windows keeps it. */
typedef struct
{
    uint8_t Revision;
    uint8_t SubAuthorityCount;
    uint8_t IdentifierAuthority[6];
    uint32_t SubAuthority[SID_MAX_SUB_AUTHORITIES];
} SID;

typedef struct
{
    const char *sid;
    const char *name;
    const char *domain;
} WELL_KNOWN_ACCOUNT;

static const WELL_KNOWN_ACCOUNT s_accounts[] =
{
    { "S-1-1-0", "Everyone", "" }
};

int GetLengthSid(const void *sid)
{
    return 8 + 4 * ((const SID *)sid)->SubAuthorityCount;
}

/* Parses "S-1-<authority>-<sub>..." into a SID allocated with malloc. */
int ConvertStringSidToSid(const char *stringSid, void **sid)
{
    SID parsed;
    const char *p;
    char *end;
    unsigned long long authority;
    int i;

    memset(&parsed, 0, sizeof(parsed));
    if (stringSid == NULL || sid == NULL || strncmp(stringSid, "S-1-", 4) != 0)
    {
        errno = ERROR_INVALID_SID;
        return 0;
    }
    p = stringSid + 4;
    if (*p < '0' || *p > '9')
    {
        errno = ERROR_INVALID_SID;
        return 0;
    }
    authority = (p[0] == '0' && (p[1] == 'x' || p[1] == 'X')) ? strtoull(p + 2, &end, 16) : strtoull(p, &end, 10);
    if (end == p || authority >> 48 != 0)
    {
        errno = ERROR_INVALID_SID;
        return 0;
    }
    parsed.Revision = 1;
    for (i = 0; i < 6; i++)
    {
        parsed.IdentifierAuthority[i] = (uint8_t)(authority >> (8 * (5 - i)));
    }
    for (p = end; *p == '-'; p = end)
    {
        unsigned long sub;

        if (p[1] < '0' || p[1] > '9' || parsed.SubAuthorityCount == SID_MAX_SUB_AUTHORITIES)
        {
            errno = ERROR_INVALID_SID;
            return 0;
        }
        sub = strtoul(p + 1, &end, 10);
        if (sub > UINT32_MAX)
        {
            errno = ERROR_INVALID_SID;
            return 0;
        }
        parsed.SubAuthority[parsed.SubAuthorityCount++] = (uint32_t)sub;
    }
    if (*p != '\0' || parsed.SubAuthorityCount == 0)
    {
        errno = ERROR_INVALID_SID;
        return 0;
    }
    *sid = malloc(GetLengthSid(&parsed));
    if (*sid == NULL)
    {
        errno = ENOMEM;
        return 0;
    }
    memcpy(*sid, &parsed, GetLengthSid(&parsed));
    return 1;
}

/*
 * Names a well-known SID.  Buffer sizes count characters with the terminator;
 * when either is too small both needed sizes are written back.
 */
int LookupAccountSid(const char *systemName, const void *sid, char *name, uint32_t *cchName,
                     char *referencedDomainName, uint32_t *cchReferencedDomainName, int *use)
{
    size_t i;

    for (i = 0; i < sizeof(s_accounts) / sizeof(s_accounts[0]); i++)
    {
        void *known;
        int same;
        uint32_t nameLength = (uint32_t)strlen(s_accounts[i].name);
        uint32_t domainLength = (uint32_t)strlen(s_accounts[i].domain);

        if (!ConvertStringSidToSid(s_accounts[i].sid, &known))
        {
            return 0;
        }
        same = GetLengthSid(known) == GetLengthSid(sid) && memcmp(known, sid, GetLengthSid(sid)) == 0;
        free(known);
        if (!same)
        {
            continue;
        }
        if (*cchName <= nameLength || *cchReferencedDomainName <= domainLength)
        {
            *cchName = nameLength + 1;
            *cchReferencedDomainName = domainLength + 1;
            errno = ERROR_INSUFFICIENT_BUFFER;
            return 0;
        }
        strcpy(name, s_accounts[i].name);
        strcpy(referencedDomainName, s_accounts[i].domain);
        *cchName = nameLength;
        *cchReferencedDomainName = domainLength;
        *use = SID_TYPE_WELL_KNOWN_GROUP;
        return 1;
    }
    errno = ERROR_NONE_MAPPED;
    return 0;
}
