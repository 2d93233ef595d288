/*
 * Stands in for Windows kernel32.dll: only AttachConsole, the function 005's Win7SystemProxy
 * imports. (Mono's own config maps a few other kernel32.dll names to itself; this one comes here.)
 *
 * A console on Linux is a controlling terminal, and a process writes to its parent's terminal
 * through the standard output it inherits. So attaching to the console of process pid (-1,
 * ATTACH_PARENT_PROCESS: the parent) succeeds when that process has a controlling terminal
 * (tty_nr in /proc/<pid>/stat is not 0), and otherwise fails with ERROR_INVALID_HANDLE, or
 * ERROR_INVALID_PARAMETER when there is no such process. The Windows error code is left in errno,
 * which Mono hands to Marshal.GetLastWin32Error.
 */
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87

int AttachConsole(int processId)
{
	char path[64], stat[1024], *fields;
	int tty = 0;
	FILE *f;

	snprintf(path, sizeof path, "/proc/%d/stat", processId == -1 ? (int)getppid() : processId);
	f = fopen(path, "r");
	if (!f || !fgets(stat, sizeof stat, f)) {
		if (f)
			fclose(f);
		errno = ERROR_INVALID_PARAMETER;
		return 0;
	}
	fclose(f);
	/* pid (comm) state ppid pgrp session tty_nr ...; comm may hold spaces, so start after its ')'. */
	fields = strrchr(stat, ')');
	if (!fields || sscanf(fields + 1, " %*c %*d %*d %*d %d", &tty) != 1 || tty == 0) {
		errno = ERROR_INVALID_HANDLE;
		return 0;
	}
	errno = 0;
	return 1;
}
