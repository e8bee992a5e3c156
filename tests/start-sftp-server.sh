#!/usr/bin/env bash
# Run as root before the tests: an SFTP account for the Walley tests on a local OpenSSH server
# (Debian's openssh-server). The account's SFTP root "/" is /srv/calvafen-sftp; it holds the
# currency folders SEK and EUR, owned by the account so that downloaded files can be removed.
# The server listens on 127.0.0.1:22 and is started only if no sshd runs. Safe to run again.
set -euo pipefail
user=calvafen-sftp
root=/srv/calvafen-sftp

id "$user" >/dev/null 2>&1 || useradd -M -d / -s /usr/sbin/nologin "$user"
echo "$user:walley-test" | chpasswd

install -d -o root -g root -m 755 "$root"
install -d -o "$user" -g "$user" -m 755 "$root/SEK" "$root/EUR"

cat > /etc/ssh/sshd_config.d/calvafen-sftp.conf <<CONF
Match User $user
    ChrootDirectory $root
    ForceCommand internal-sftp
    PasswordAuthentication yes
    AllowTcpForwarding no
    X11Forwarding no
CONF

if ! pgrep -x sshd >/dev/null; then
    ssh-keygen -A
    mkdir -p /run/sshd
    /usr/sbin/sshd -o ListenAddress=127.0.0.1 -o Port=22
fi
