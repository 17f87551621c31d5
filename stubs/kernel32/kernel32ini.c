/* Stand-in for the two ini-file calls of Windows' kernel32.dll (GetPrivateProfileString,
   WritePrivateProfileString) that Ini.cs and IniFile.cs import; Mono maps Kernel32.dll to this library
   (SettingPribors.config, dllmap) outside Windows. Sections and keys ignore case, "\" in a
   path is a directory separator, as on Windows; without a file (Windows' win.ini) nothing is read or written. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *path_of(const char *file)
{
	char *p = strdup(file), *c;
	for (c = p; *c; c++)
		if (*c == '\\')
			*c = '/';
	return p;
}

static char *read_all(const char *file)
{
	char *path, *text = NULL;
	FILE *f;
	long n;
	if (!file)
		return strdup("");
	path = path_of(file);
	f = fopen(path, "rb");
	free(path);
	if (!f)
		return strdup("");
	fseek(f, 0, SEEK_END);
	n = ftell(f);
	fseek(f, 0, SEEK_SET);
	text = calloc(n + 1, 1);
	if (fread(text, 1, n, f) != (size_t)n)
		text[0] = 0;
	fclose(f);
	return text;
}

static char *trim(char *s)
{
	char *e;
	while (isspace((unsigned char)*s))
		s++;
	e = s + strlen(s);
	while (e > s && isspace((unsigned char)e[-1]))
		*--e = 0;
	return s;
}

/* finds key in section: returns the start of the line and, in *value, a copy of its value;
   *section_end is where a new key of the section goes (NULL if there is no such section) */
static const char *find_key(const char *text, const char *section, const char *key, char **value, const char **section_end)
{
	const char *line = text, *found = NULL;
	int in_section = 0;
	*value = NULL;
	*section_end = NULL;
	while (*line) {
		const char *next = strchr(line, '\n');
		size_t len = next ? (size_t)(next - line) : strlen(line);
		char *buf = strndup(line, len), *t = trim(buf), *eq;
		next = next ? next + 1 : line + len;
		if (*t == '[') {
			char *close = strchr(t, ']');
			if (close)
				*close = 0;
			in_section = strcasecmp(trim(t + 1), section) == 0;
			if (in_section)
				*section_end = next;
		} else if (in_section) {
			if (*t)
				*section_end = next;
			eq = strchr(t, '=');
			if (eq && !found) {
				*eq = 0;
				if (strcasecmp(trim(t), key) == 0) {
					found = line;
					*value = strdup(trim(eq + 1));
				}
			}
		}
		free(buf);
		line = next;
	}
	return found;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int size, const char *file)
{
	char *text = read_all(file), *value;
	const char *end;
	const char *src;
	int n;
	find_key(text, section, key, &value, &end);
	src = value ? value : (def ? def : "");
	n = (int)strlen(src);
	if (size <= 0)
		n = 0;
	else if (n > size - 1)
		n = size - 1;
	if (size > 0) {
		memcpy(buf, src, n);
		buf[n] = 0;
	}
	free(value);
	free(text);
	return n;
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
	char *text = read_all(file), *old, *path;
	const char *end, *line = find_key(text, section, key, &old, &end);
	FILE *f;
	if (!file) {
		free(old);
		free(text);
		return 0;
	}
	path = path_of(file);
	f = fopen(path, "wb");
	free(path);
	if (!f) {
		free(old);
		free(text);
		return 0;
	}
	if (line) {
		const char *next = strchr(line, '\n');
		fwrite(text, 1, line - text, f);
		fprintf(f, "%s=%s\n", key, value);
		fputs(next ? next + 1 : "", f);
	} else if (end) {
		fwrite(text, 1, end - text, f);
		if (end > text && end[-1] != '\n')
			fputc('\n', f);
		fprintf(f, "%s=%s\n", key, value);
		fputs(end, f);
	} else {
		fputs(text, f);
		if (*text && text[strlen(text) - 1] != '\n')
			fputc('\n', f);
		fprintf(f, "[%s]\n%s=%s\n", section, key, value);
	}
	fclose(f);
	free(old);
	free(text);
	return 1;
}
