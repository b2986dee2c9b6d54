/*
 * Stand-in for Internet Explorer's cookie store (wininet.dll) and urlmon.dll, built as
 * libwininet.so and liburlmon.so. InternetGetCookieEx answers "name=value; name=value" from the
 * cookie file named by STUB_COOKIE_FILE (one "domain<TAB>name=value" line a cookie, written by
 * the browser stand-in) for the address's host and its parent domains; UrlMkSetSessionOption
 * succeeds.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* host of "scheme://host[:port]/..." into out */
static void host_of(const char *url, char *out, size_t size)
{
    const char *p = strstr(url, "://");
    p = p ? p + 3 : url;
    size_t n = strcspn(p, ":/?#");
    if (n >= size) n = size - 1;
    memcpy(out, p, n);
    out[n] = 0;
}

/* the cookie's domain is the host or one of its parent domains */
static int domain_matches(const char *host, const char *domain)
{
    size_t h = strlen(host), d = strlen(domain);
    if (h == d) return strcmp(host, domain) == 0;
    return h > d && host[h - d - 1] == '.' && strcmp(host + h - d, domain) == 0;
}

int InternetGetCookieEx(const char *url, const char *name, char *data, unsigned int *size,
                        unsigned int flags, void *reserved)
{
    char host[256], line[4096], result[16384] = "";
    const char *file = getenv("STUB_COOKIE_FILE");
    FILE *f = file ? fopen(file, "r") : NULL;
    host_of(url, host, sizeof host);
    while (f && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *tab = strchr(line, '\t');
        if (!tab) continue;
        *tab = 0;
        if (!domain_matches(host, line)) continue;
        if (name && strncmp(tab + 1, name, strlen(name)) != 0) continue;
        if (*result) strncat(result, "; ", sizeof result - strlen(result) - 1);
        strncat(result, tab + 1, sizeof result - strlen(result) - 1);
    }
    if (f) fclose(f);
    if (!*result) return 0;
    unsigned int need = (unsigned int)strlen(result) + 1;
    if (!data || *size < need) {
        *size = need;
        return !data; /* a size query succeeds, a short buffer fails */
    }
    memcpy(data, result, need);
    *size = need;
    return 1;
}

int UrlMkSetSessionOption(unsigned int option, const char *buffer, unsigned int length, unsigned int reserved)
{
    return 0;
}
