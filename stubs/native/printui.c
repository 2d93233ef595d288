/*
 * Stands in for Windows printui.dll: only PrintUIEntryW, the function 005's Win7SystemProxy
 * imports, and of its command line only the switches 005 gives: /if (install a printer) with
 * /b <printer name>, /r <port name> and /m <driver model>, values in double quotes where they
 * hold spaces.
 *
 * The printer is added to the instances of the WMI stand-in (stubs/System.Management/WmiStore.cs):
 * a line appended to $WINDOWS_STANDIN/WMI/Win32_Printer.txt,
 *   Name=<printer name>\tDeviceID=<printer name>\tDriverName=<driver model>\tPortName=<port name>
 * PrintUIEntryW returns nothing; it leaves a Windows error code in errno, which Mono hands to
 * Marshal.GetLastWin32Error: ERROR_INVALID_PARAMETER for a command line without /if or /b,
 * ERROR_PRINTER_ALREADY_EXISTS when a printer of that name is listed already. When it adds the
 * printer, errno stays as its own calls left it (ENOENT while no printer is listed yet), as the
 * last error of a call that returns nothing is no result.
 * The command line comes as UTF-16 (CharSet.Unicode, 16-bit characters) and is stored as UTF-8.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_PATH_NOT_FOUND 3
#define ERROR_INVALID_PARAMETER 87
#define ERROR_PRINTER_ALREADY_EXISTS 1802

/* UTF-16 to UTF-8, cut at size. */
static void to_utf8(const uint16_t *text, char *out, size_t size)
{
	size_t n = 0;

	for (; *text && n + 5 < size; text++) {
		uint32_t c = *text;
		if (c >= 0xD800 && c < 0xDC00 && text[1] >= 0xDC00 && text[1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (text[1] - 0xDC00);
			text++;
		}
		if (c < 0x80) {
			out[n++] = (char)c;
		} else if (c < 0x800) {
			out[n++] = (char)(0xC0 | (c >> 6));
			out[n++] = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			out[n++] = (char)(0xE0 | (c >> 12));
			out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
			out[n++] = (char)(0x80 | (c & 0x3F));
		} else {
			out[n++] = (char)(0xF0 | (c >> 18));
			out[n++] = (char)(0x80 | ((c >> 12) & 0x3F));
			out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
			out[n++] = (char)(0x80 | (c & 0x3F));
		}
	}
	out[n] = 0;
}

/* The next argument of the command line at *p, its quotes removed; NULL at the end. */
static char *next_arg(char **p)
{
	char *arg, *out;

	while (**p == ' ')
		(*p)++;
	if (!**p)
		return NULL;
	arg = out = *p;
	while (**p && **p != ' ') {
		if (**p == '"') {
			for ((*p)++; **p && **p != '"'; (*p)++)
				*out++ = **p;
			if (**p)
				(*p)++;
		} else {
			*out++ = *(*p)++;
		}
	}
	if (**p)
		(*p)++;
	*out = 0;
	return arg;
}

void PrintUIEntryW(void *hwnd, void *hinst, const uint16_t *cmdLine, int nCmdShow)
{
	const char *standin = getenv("WINDOWS_STANDIN");
	char line[8192], path[4096], existing[8192], field[4200];
	char *p = line, *arg, *name = NULL, *port = "", *model = "";
	int install = 0;
	FILE *f;

	to_utf8(cmdLine, line, sizeof line);
	while ((arg = next_arg(&p)) != NULL) {
		if (strcmp(arg, "/if") == 0)
			install = 1;
		else if (strcmp(arg, "/b") == 0)
			name = next_arg(&p);
		else if (strcmp(arg, "/r") == 0)
			port = next_arg(&p);
		else if (strcmp(arg, "/m") == 0)
			model = next_arg(&p);
	}
	if (!install || !name || !*name || !port || !model) {
		errno = ERROR_INVALID_PARAMETER;
		return;
	}
	if (!standin) {
		errno = ERROR_PATH_NOT_FOUND;
		return;
	}
	snprintf(path, sizeof path, "%s/WMI", standin);
	mkdir(standin, 0777);
	mkdir(path, 0777);
	snprintf(path, sizeof path, "%s/WMI/Win32_Printer.txt", standin);

	snprintf(field, sizeof field, "DeviceID=%s", name);
	f = fopen(path, "r");
	while (f && fgets(existing, sizeof existing, f)) {
		char *tab;
		existing[strcspn(existing, "\r\n")] = 0;
		for (tab = existing; tab; tab = strchr(tab, '\t') ? strchr(tab, '\t') + 1 : NULL) {
			if (strncmp(tab, field, strlen(field)) == 0 && (tab[strlen(field)] == '\t' || tab[strlen(field)] == 0)) {
				fclose(f);
				errno = ERROR_PRINTER_ALREADY_EXISTS;
				return;
			}
		}
	}
	if (f)
		fclose(f);

	f = fopen(path, "a");
	if (!f) {
		errno = ERROR_PATH_NOT_FOUND;
		return;
	}
	fprintf(f, "Name=%s\tDeviceID=%s\tDriverName=%s\tPortName=%s\n", name, name, model, port);
	fclose(f);
}
